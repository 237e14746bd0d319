using UnityEngine;

/// <summary>
/// A shotgun that keeps firing while the left mouse button is held, at most once per fireCooldown.
/// </summary>
public class AutoShotgunScript : ShotgunWeaponScript {

    public override bool canBeFired() {
        if (Time.time > lastTimeFired + fireCooldown && Input.GetKey(KeyCode.Mouse0)) {
            return true;
        } else {
            return false;
        }
    }
}
