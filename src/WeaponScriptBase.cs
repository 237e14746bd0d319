/*
 * Shared behaviour for player weapons. A weapon lies in the scene until FirstPersonPlayer enters
 * its trigger; it then hands itself to PlayerWeaponScript.addNewWeapon and turns off its Animator
 * and WeaponLight. Ammo lives in a PlayerWeaponScript entry keyed by weaponName, so weapons with
 * the same name share one count. For the current weapon, PlayerWeaponScript calls canBeFired and
 * then Fire each frame; subclasses override Fire.
 */
using UnityEngine;

public class WeaponScriptBase : MonoBehaviour
{
    public string weaponName;

    public int startingAmmo = 5;
    public float fireCooldown = 0.5f;
    public int maxAmmoCap = 999;

    public AmmoScript ammo;
    public Transform weaponBullet;
    public Transform weaponOriginPoint;
    public float lastTimeFired;

    bool checkedEnter = true;

    // Start is called before the first frame update
    void Start()
    {
        checkedEnter = true;
        lastTimeFired = Time.time - fireCooldown;
        GameObject player = GameObject.Find("FirstPersonPlayer");

        weaponOriginPoint = GameObject.Find("WeaponOrigin").transform;

        // An empty weaponName falls back to the GameObject name, which then keys the ammo entry.
        if (weaponName == "")
        {
            weaponName = gameObject.name;
        }

        // This may be null at this point; checkAmmoNull creates the entry later.
        ammo = player.GetComponent<PlayerWeaponScript>().GetAmmoWithWeaponName(weaponName);
    }

    public virtual void Fire()
    {
        // The entry is re-fetched on every shot so a missing one is created with startingAmmo
        // before the count is read.
        checkAmmoNull();

        if (ammo.ammoCount > 0)
        {
            Instantiate(weaponBullet, weaponOriginPoint.position, weaponOriginPoint.rotation);
            ammo.ammoCount--;
            lastTimeFired = Time.time;
        }
    }

    public virtual bool canBeFired()
    {
        // GetKeyDown is true only in the frame the button goes down, so holding it fires once.
        // Time must be strictly past the cooldown: after a shot at 10.0 with 0.5, the next shot is
        // allowed after 10.5.
        if (Time.time > lastTimeFired + fireCooldown && Input.GetKeyDown(KeyCode.Mouse0))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The flag makes pickup happen once; later contacts with the carried weapon do nothing.
        if (checkedEnter)
        {
            if (other.CompareTag("Player"))
            {
                if (other.name == "FirstPersonPlayer")
                {
                    other.gameObject.GetComponent<PlayerWeaponScript>().addNewWeapon(gameObject);
                    // Resets local rotation so the weapon lines up with the hold point after
                    // addNewWeapon parents it.
                    transform.localRotation = Quaternion.Euler(0, 0, 0);
                    checkAmmoNull();
                    checkedEnter = false;
                    if (gameObject.GetComponent<Animator>() != null)
                    {
                        gameObject.GetComponent<Animator>().enabled = false;
                    }
                    if (gameObject.transform.Find("WeaponLight") != null)
                    {
                        gameObject.transform.Find("WeaponLight").gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    public void checkAmmoNull()
    {
        GameObject player = GameObject.Find("FirstPersonPlayer");

        ammo = player.GetComponent<PlayerWeaponScript>().GetAmmoWithWeaponName(weaponName);

        if (ammo == null)
        {
            player.gameObject.GetComponent<PlayerWeaponScript>().appendToAmmoList(weaponName, startingAmmo);
            ammo = player.gameObject.GetComponent<PlayerWeaponScript>().GetAmmoWithWeaponName(weaponName);
        }

        // The cap of whichever weapon checked last is written into the shared entry.
        ammo.maxAmmoCap = maxAmmoCap;
    }
}
