using UnityEngine;

public class AddHealthScript : MonoBehaviour {

    public int HealthAdded = 10;
    private GameObject playerOb;
    private bool unused;
    // Start is called before the first frame update
    void Start() {
        unused = true;
        playerOb = GameObject.Find("FirstPersonPlayer");
    }

    void OnTriggerEnter(Collider other) {
        // unused stops a second trigger contact in the same frame from adding health again,
        // because Destroy only takes effect at the end of the frame.
        if (other.gameObject == playerOb && unused) {
            unused = false;
            playerOb.GetComponent<PlayerMovement>().playerHealth += HealthAdded;
            Destroy(gameObject, 0);
        }
    }
}
