using UnityEngine;

public class AddHealthScript : MonoBehaviour {

    public int HealthAdded = 10;
    private GameObject playerOb;
    private bool acvOnce;
    // Start is called before the first frame update
    void Start() {
        acvOnce = true;
        playerOb = GameObject.Find("FirstPersonPlayer");
    }

    void OnTriggerEnter(Collider other) {
        // acvOnce stops a second trigger contact in the same frame from adding health again,
        // because Destroy only takes effect at the end of the frame.
        if (other.gameObject == playerOb && acvOnce) {
            acvOnce = false;
            playerOb.GetComponent<PlayerMovement>().playerHealth += HealthAdded;
            Destroy(gameObject, 0);
        }
    }
}
