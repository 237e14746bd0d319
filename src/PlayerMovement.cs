/*
 * Drives the first-person player each frame. It checks for ground under groundTransform, applies
 * gravity capped at a terminal speed, and allows a jump while grounded. It then moves along the
 * Horizontal and Vertical axes with a shift sprint, and finally clamps health and changes scene on
 * death or Cancel. Vertical and horizontal motion go through two separate CharacterController.Move
 * calls. playerHealth is lowered through LoseHealth and read by TextScript.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public CharacterController controller;
    Vector3 velocity;

    public int playerHealth = 100;
    public int playerMaxHealth = 120;
    public float playerSpeed = 12f;
    public float terminalVelocity;
    public float gravity = 9.81f;
    public float jumpHeight = 14f;
    public float playerMass = 10f;

    bool isGrounded;
    public float groundDistance = 0.1f;
    public Transform groundTransform;

    public Vector3 getPos;

    public bool isDead;

    void Start()
    {
        isDead = false;
        // With the defaults, 2 * 10 * 9.81 = 196.2 and 196.2 / 0.76930004 ≈ 255.0, so the fall
        // speed cap is about 15.97 units per second.
        terminalVelocity = Mathf.Sqrt(2 * playerMass * gravity / 0.76930004f);
    }

    // Update is called once per frame
    void Update()
    {
        // Every layer except Player counts as ground, so the player's own collider never satisfies
        // the check.
        int layerMask = ~(LayerMask.GetMask("Player"));
        isGrounded = Physics.CheckSphere(groundTransform.position, groundDistance, layerMask);

        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        velocity.y -= gravity * Time.deltaTime;
        // Only downward speed is capped; the upper bound is infinity, so jump speed is untouched.
        velocity.y = Mathf.Clamp(velocity.y, -terminalVelocity, Mathf.Infinity);

        if (isGrounded)
        {
            // While grounded, any accumulated fall is replaced by a small constant downward speed,
            // so gravity does not build up while standing.
            velocity.y = -1.0f;
            // this is the velocity that the player gets while holding space.
            if (Input.GetAxis("Jump") > 0)
            {
                // Jump sets the speed rather than adding to it, so holding the key relaunches on
                // every grounded frame.
                velocity.y = jumpHeight;
            }
        }
        controller.Move(velocity * Time.deltaTime);

        // Uses the player's own right and forward axes so movement follows facing; diagonal input
        // is not normalised.
        Vector3 move = transform.right * x + transform.forward * z;

        float extraSpeed;

        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            // Sprint scales horizontal movement only: 12 * 1.5 = 18 units per second with the
            // defaults.
            extraSpeed = 1.5f;
        }
        else
        {
            extraSpeed = 1;
        }

        controller.Move(move * playerSpeed * Time.deltaTime * extraSpeed);

        // Health above the cap is trimmed only here, so a value over playerMaxHealth can be read
        // until the next Update.
        if (playerHealth > playerMaxHealth)
        {
            playerHealth = playerMaxHealth;
        }

        if (playerHealth <= 0)
        {
            isDead = true;
        }

        // isDead is never reset here, so once set, the death scene load repeats every frame while
        // this object exists.
        if (isDead)
        {
            SceneManager.LoadScene("DeathScene");
        }

        if (Input.GetAxis("Cancel") > 0)
        {
            SceneManager.LoadScene("MainMenu");
        }

    }

    public void LoseHealth(int damage)
    {
        // There is no lower bound; health can go negative, and death is detected on the next
        // Update.
        playerHealth -= damage;
    }

    public void GetOldPos()
    {
        // This stores the local position, which equals the world position only when the player has
        // no parent.
        getPos = transform.localPosition;
    }

}
