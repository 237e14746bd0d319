/*
 * Holds the player's weapons and per-weapon ammo entries. Each frame it handles number-key
 * switching, fires the current weapon and calls capAmmo on every ammo entry. Weapons arrive
 * through addNewWeapon from pickups and the starter weapon. Ammo entries are created on demand by
 * WeaponScriptBase.checkAmmoNull through the public appendToAmmoList and looked up by gun name.
 * Both collections are plain arrays grown by copying. Switching toggles active states, so it
 * relies on the current weapon being the only active one.
 */
using UnityEngine;

public class PlayerWeaponScript : MonoBehaviour
{
    public GameObject currentWeapon;

    public AmmoScript[] ammo;

    public GameObject[] weapons;

    public Transform weaponOriginPoint;

    void Awake()
    {
        // Any ammo assigned in the inspector is discarded; entries exist only once weapons
        // register them.
        ammo = new AmmoScript[0];
    }

    // Update is called once per frame
    void Update()
    {
        // getAlphaKeyInput returns the digit pressed or -1. So key 1 selects index 0, key 0 gives
        // -1 and no key gives -2, and setCurrentWeapon rejects both negatives. Switching runs
        // before firing, so a click in the same frame fires the newly chosen weapon.
        setCurrentWeapon(getAlphaKeyInput() - 1);

        if (currentWeapon != null && currentWeapon.GetComponent<WeaponScriptBase>().canBeFired())
        {
            currentWeapon.GetComponent<WeaponScriptBase>().Fire();
        }

        foreach (AmmoScript a in ammo)
        {
            a.capAmmo();
        }
    }

    /// <summary>
    /// A linear search where the first entry with a matching gunName wins; null means none has been
    /// registered yet.
    /// </summary>
    public AmmoScript GetAmmoWithWeaponName(string weaponName)
    {
        foreach (AmmoScript a in ammo)
        {
            if (a.gunName == weaponName)
            {
                return a;
            }
        }
        return null;
    }

    public AmmoScript GetAmmoWithAmmoName(string ammoName)
    {
        foreach (AmmoScript a in ammo)
        {
            if (a.ammoName == ammoName)
            {
                return a;
            }
        }
        return null;
    }


    private void appendToAmmoList(string gunName)
    {
        // Each append copies every existing entry into an array one slot longer.
        AmmoScript[] newAmmoList = new AmmoScript[ammo.Length + 1];

        for (int i = 0; i < ammo.Length; i++)
        {
            newAmmoList[i] = ammo[i];
        }

        newAmmoList[ammo.Length] = new AmmoScript();
        newAmmoList[ammo.Length].gunName = gunName;
        ammo = newAmmoList;
    }

    public void appendToAmmoList(string gunName, int startingAmmo)
    {
        AmmoScript[] newAmmoList = new AmmoScript[ammo.Length + 1];

        for (int i = 0; i < ammo.Length; i++)
        {
            newAmmoList[i] = ammo[i];
        }

        newAmmoList[ammo.Length] = new AmmoScript();
        newAmmoList[ammo.Length].gunName = gunName;
        newAmmoList[ammo.Length].ammoCount = startingAmmo;
        ammo = newAmmoList;
    }

    private void appendToAmmoList(string gunName, string ammoName)
    {
        AmmoScript[] newAmmoList = new AmmoScript[ammo.Length + 1];

        for (int i = 0; i < ammo.Length; i++)
        {
            newAmmoList[i] = ammo[i];
        }

        newAmmoList[ammo.Length] = new AmmoScript();
        newAmmoList[ammo.Length].gunName = gunName;
        newAmmoList[ammo.Length].ammoName = ammoName;
        ammo = newAmmoList;
    }

    private void appendToAmmoList(string gunName, string ammoName, int startingAmmo)
    {
        AmmoScript[] newAmmoList = new AmmoScript[ammo.Length + 1];

        for (int i = 0; i < ammo.Length; i++)
        {
            newAmmoList[i] = ammo[i];
        }

        newAmmoList[ammo.Length] = new AmmoScript();
        newAmmoList[ammo.Length].gunName = gunName;
        newAmmoList[ammo.Length].ammoName = ammoName;
        newAmmoList[ammo.Length].ammoCount = startingAmmo;
        ammo = newAmmoList;
    }

    private void appendToWeaponList(GameObject weapon)
    {
        GameObject[] newWeaponsList = new GameObject[weapons.Length + 1];

        for (int i = 0; i < weapons.Length; i++)
        {
            newWeaponsList[i] = weapons[i];
        }

        newWeaponsList[weapons.Length] = weapon;
        weapons = newWeaponsList;
    }

    public void addNewWeapon(GameObject weapon)
    {   
        bool check = false;

        // A duplicate is a different object with the same GameObject name, so a second pickup of a
        // weapon counts, while passing the already held object again does not.
        foreach (GameObject w in weapons)
        {
            if (w.name == weapon.name && w != weapon)
            {
                check = true;
            }
        }        

        if (check == true)
        {
                    
            // A duplicate adds 5 ammo to the entry under the weapon's weaponName and destroys the
            // pickup; this relies on that entry already existing.
            GetAmmoWithWeaponName(weapon.GetComponent<WeaponScriptBase>().weaponName).ammoCount += 5;
            Destroy(weapon, 0);        
            
        }
        else
        {
            // A new weapon goes to the end, so its number key is its index plus one.
            appendToWeaponList(weapon);
            if (weapon != currentWeapon)
            {
                if (currentWeapon != null)
                {
                    // Toggling hides the previously held weapon, given it was active.
                    currentWeapon.SetActive(!currentWeapon.activeSelf);
                }
                currentWeapon = weapon;

                // Snaps the weapon to the hold point and parents it there so it moves with the
                // player.
                weapon.gameObject.transform.position = weaponOriginPoint.position;
                weapon.gameObject.transform.parent = weaponOriginPoint;
                // The Player tag on the weapon and its direct children keeps player bullets and
                // bombs from reacting to it; deeper descendants keep their own tags.
                weapon.gameObject.tag = "Player";

                foreach (Transform child in weapon.transform)
                {
                    child.gameObject.tag = "Player";
                }


            }

        }


                
        

    }

    public void setCurrentWeapon(int weaponIndex)
    {
        if(weaponIndex >= weapons.Length || weaponIndex < 0)
        {
            return;
        }

        // Toggles the old weapon off and the new one on; choosing the current index toggles the
        // same object twice and leaves it active. This requires currentWeapon to be set.
        currentWeapon.gameObject.SetActive(!currentWeapon.gameObject.activeSelf);

        currentWeapon = weapons[weaponIndex];

        currentWeapon.gameObject.SetActive(!currentWeapon.gameObject.activeSelf);
    }

    public int getAlphaKeyInput()
    {
        // Checks keys "0" to "9" by name and returns the lowest digit pressed this frame.
        for (int i = 0; i <= 9; i++)
        {
            if (Input.GetKeyDown(i.ToString()))
            {
                return i;
            }
        }
        return -1;
    }

}
