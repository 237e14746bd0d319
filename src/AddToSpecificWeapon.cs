/*
 * A pickup that adds addedAmmo to the ammo of the player's weapon named weaponName; enemies set
 * both fields on the instances they drop.
 */
using UnityEngine;

public class AddToSpecificWeapon : MonoBehaviour {
    public int addedAmmo = 10;
    public string weaponName;
    private GameObject playerOb;
    // Start is called before the first frame update
    void Start() {
        playerOb = GameObject.Find("FirstPersonPlayer");
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject == playerOb) {
            AmmoScript ammo = playerOb.GetComponent<PlayerWeaponScript>().GetAmmoWithWeaponName(weaponName);
            // If no weapon has that name, nothing is added, but the pickup is still destroyed.
            if(ammo != null) {
                ammo.ammoCount += addedAmmo;
            }

            Destroy(gameObject, 0);
        }
    }
}
