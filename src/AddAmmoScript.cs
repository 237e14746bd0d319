/*
 * A pickup that, when the object named FirstPersonPlayer enters its trigger, adds ammoAdded to the
 * ammo of the weapon the player is holding and then removes itself.
 */
using UnityEngine;

public class AddAmmoScript : MonoBehaviour {

    public int ammoAdded = 10;
    private GameObject playerOb;
    // Start is called before the first frame update
    void Start() {
        playerOb = GameObject.Find("FirstPersonPlayer");
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject == playerOb) {
           playerOb.GetComponent<PlayerWeaponScript>().currentWeapon.GetComponent<WeaponScriptBase>().ammo.ammoCount += ammoAdded;
           Destroy(gameObject, 0);
        }
    }
}
