using UnityEngine;

/// <summary>
/// A weapon that can fire while the left mouse button is held, once fireCooldown has passed since
/// lastTimeFired.
/// </summary>
public class AutomaticWeaponScript : WeaponScriptBase {

    public override bool canBeFired() {
        if (Time.time > lastTimeFired + fireCooldown && Input.GetKey(KeyCode.Mouse0)) {
            return true;
        } else {
            return false;
        }
    }
}
