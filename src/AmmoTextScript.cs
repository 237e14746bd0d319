/*
 * Every frame, writes the ammo count of the player's current weapon into the UI text found by
 * name, so the display follows weapon switches and pickups.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmoTextScript : MonoBehaviour {

    public Text ammoText;
    public GameObject playerObject;
    void Start() {
        ammoText = GameObject.Find("AmmoText").GetComponent<Text>();
        playerObject = GameObject.Find("FirstPersonPlayer");
    }
    void Update() {
        ammoText.text = "Ammo: " + playerObject.GetComponent<PlayerWeaponScript>().currentWeapon.GetComponent<WeaponScriptBase>().ammo.ammoCount;
    }
}
