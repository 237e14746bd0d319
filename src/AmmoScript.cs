/*
 * A serializable ammo record for one weapon; capAmmo clamps ammoCount into 0..maxAmmoCap, so 1005
 * becomes 999 and -3 becomes 0.
 */
using UnityEngine;

[System.Serializable]
public class AmmoScript {
    public string gunName;
    public string ammoName;
    public int ammoCount;
    [HideInInspector]
    public int maxAmmoCap = 999;

    public void capAmmo() {
        ammoCount = Mathf.Clamp(ammoCount, 0, maxAmmoCap);
    }

}
