/*
 * Fires a spread of pelletCount bullets per shot, each turned by a random x and y angle, for one
 * unit of ammo.
 */
using UnityEngine;

public class ShotgunWeaponScript : WeaponScriptBase
{
    public float xSpreadMult = 3;
    public float ySpreadMult = 3;
    public int pelletCount = 8;


    public override void Fire()
    {
        if (ammo.ammoCount > 0)
        {
            for(int i = 0; i < pelletCount; i++)
            {
                // With the defaults, each pellet's angles vary by up to 3 degrees either way.
                float xMod = Random.Range(-xSpreadMult, xSpreadMult);
                float yMod = Random.Range(-ySpreadMult, ySpreadMult);

                Transform bullet = Instantiate(weaponBullet, weaponOriginPoint.position, weaponOriginPoint.rotation);

                bullet.transform.localEulerAngles += new Vector3(xMod, yMod);
                // weaponBullet must carry PlayerBulletScript; every pellet's speed is set to 0.2
                // units per frame.
                bullet.GetComponent<PlayerBulletScript>().bulletSpeed = .2f;
            }

            // One ammo is spent per shot regardless of pelletCount. ammo must already be set,
            // because this override skips the base checkAmmoNull.
            ammo.ammoCount--;
            lastTimeFired = Time.time;
        }
    }


}
