using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 100f;

    public Transform playerBody;

    public float minCameraRotation = -90f;
    public float maxCameraRotation = 90f;

    public float xRotation;

    // Start is called before the first frame update
    void Start()
    {
        // Locking the cursor keeps mouse movement from leaving the game window.
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        if(!playerBody.GetComponent<PlayerMovement>().isDead) {
            //Makes camera move with mouse
            float mouseInputX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
            // Axis input is scaled by sensitivity and deltaTime: 2 units at 100 sensitivity over
            // 0.01 seconds is 2 degrees.
            float mouseInputY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

            
            //Limits the camera to rotate 90 degrees for both up and down
            xRotation -= mouseInputY;
            // The clamp stops the pitch from flipping the camera past straight up or straight
            // down.
            xRotation = Mathf.Clamp(xRotation, minCameraRotation, maxCameraRotation);
            // Only pitch goes on the camera. Yaw goes on the body below, so movement follows the
            // view direction.
            transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);

            //Rotates the player child
            playerBody.Rotate(Vector3.up * mouseInputX);
        } else {
            // Once the player is dead, look input stops and the cursor is released.
            Cursor.lockState = CursorLockMode.None;
        }
    }
}
