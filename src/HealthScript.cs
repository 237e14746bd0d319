using UnityEngine;
using UnityEngine.UI;

public class HealthScript : MonoBehaviour {

    public Text ammoText;
    public GameObject playerObject;
    void Start() {
        ammoText = GameObject.Find("HealthText").GetComponent<Text>();
        playerObject = GameObject.Find("FirstPersonPlayer");
    }
    void Update() {
        // ammoText here holds the HealthText label. It is refreshed from PlayerMovement every
        // frame.
        ammoText.text = "Health: " + playerObject.GetComponent<PlayerMovement>().playerHealth;
    }
}
