using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes "Health: " and the player's health into the HealthText UI element; both objects are
/// looked up by name once, in Start.
/// </summary>
public class HealthScript : MonoBehaviour {

    public Text healthText;
    public GameObject playerObject;
    void Start() {
        healthText = GameObject.Find("HealthText").GetComponent<Text>();
        playerObject = GameObject.Find("FirstPersonPlayer");
    }
    void Update() {
        // Refreshed from PlayerMovement every frame.
        healthText.text = "Health: " + playerObject.GetComponent<PlayerMovement>().playerHealth;
    }
}
