/*
 * Sets up the weapon the player starts with. At Start it finds the player and WeaponOrigin, makes
 * sure an ammo entry exists, and registers itself through addNewWeapon without a pickup. Its Fire
 * ignores ammo and respects only the cooldown.
 */
using UnityEngine;

public class StarterWeaponScript : WeaponScriptBase
{
    // Start is called before the first frame update
    void Start()
    {
        // Backdating by fireCooldown allows the first shot once game time advances.
        lastTimeFired = Time.time - fireCooldown;

        GameObject player = GameObject.Find("FirstPersonPlayer");
        weaponOriginPoint = GameObject.Find("WeaponOrigin").transform;

        ammo = player.GetComponent<PlayerWeaponScript>().GetAmmoWithWeaponName(weaponName);

        checkAmmoNull();

        player.GetComponent<PlayerWeaponScript>().addNewWeapon(this.gameObject);
    }

    public override void Fire()
    {
        if (canBeFired())
        {
            Instantiate(weaponBullet, weaponOriginPoint.position, weaponOriginPoint.rotation);
            lastTimeFired = Time.time;
        }
    }
}
