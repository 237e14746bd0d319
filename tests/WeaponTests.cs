/*
 * Checks the player's weapon script: ammo pools found by weapon or ammo name and capped each
 * frame, picking up and switching weapons, duplicate pickups, and how each kind of gun fires and
 * spends ammo. Later tests spawn enemies and bullets directly. They check damage, which shots are
 * destroyed on contact, and that one bomb blast hurts every enemy in range once. Ammo numbers
 * trace from a pool's starting count, such as 50 for the automatic weapon or 5 for the launcher,
 * through each shot or pickup.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Play
{
    /// <summary>
    /// Looks the component up again on each use, so it follows whatever Player is after a scene
    /// load.
    /// </summary>
    static PlayerWeaponScript Weapons => Player.GetComponent<PlayerWeaponScript>();

    [Fact]
    public void AmmoPoolsAreCappedEveryFrameAndFoundByGunOrAmmoName()
    {
        LoadQuietCity();
        Weapons.appendToAmmoList("Automatic Weapon", 1005);
        Weapons.appendToAmmoList("Shotgun Weapon", -3);
        Pool("Shotgun Weapon").ammoName = "Pellets";

        // One frame applies the caps: 1005 becomes 999 and −3 becomes 0.
        Frames(1);

        Assert.Equal(999, Pool("Automatic Weapon").ammoCount);
        Assert.Equal(0, Weapons.GetAmmoWithAmmoName("Pellets").ammoCount);
        // Lookup by ammo name returns the same pool object that lookup by weapon name returns.
        Assert.Same(Pool("Shotgun Weapon"), Weapons.GetAmmoWithAmmoName("Pellets"));
        Assert.Null(Pool("Rocket Launcher"));
        Assert.Null(Weapons.GetAmmoWithAmmoName("Rockets"));

        WeaponScriptBase automatic = GameObject.Find("Automatic Weapon").GetComponent<WeaponScriptBase>();
        automatic.maxAmmoCap = 100;
        Take("Automatic Weapon");
        Frames(1);
        // A lowered maxAmmoCap on the held weapon cuts its pool from 999 to 100 on the next frame.
        Assert.Equal(100, Pool("Automatic Weapon").ammoCount);
    }

    [Fact]
    public void WalkingIntoAWeaponEquipsItAndDigitKeysSwitch()
    {
        LoadQuietCity();
        GameObject starter = Weapons.currentWeapon;
        Frames(30, KeyCode.W);

        GameObject gun = GameObject.Find("Automatic Weapon");
        // The picked-up weapon is appended after the starter and becomes current.
        Assert.Equal(new[] { starter, gun }, Weapons.weapons);
        Assert.Same(gun, Weapons.currentWeapon);
        Assert.Same(GameObject.Find("WeaponOrigin").transform, gun.transform.parent);
        Near(gun.transform.parent.position, gun.transform.position);
        // Pickup parents the gun to WeaponOrigin at that spot, retags the gun and its light as
        // Player, stops its Animator, turns the light off and hides the starter.
        Assert.Equal(new[] { "Player", "Player" }, new[] { gun.tag, gun.transform.Find("WeaponLight").gameObject.tag });
        Assert.False(gun.GetComponent<Animator>().enabled);
        Assert.False(gun.transform.Find("WeaponLight").gameObject.activeSelf);
        Assert.False(starter.activeSelf);
        Assert.Equal(50, Pool("Automatic Weapon").ammoCount);

        Frames(1, KeyCode.Alpha1);
        Assert.Same(starter, Weapons.currentWeapon);
        Assert.True(starter.activeSelf);
        Assert.False(gun.activeSelf);
        // With two weapons held, Alpha0 and Alpha3 must change nothing, and Alpha1 again must keep
        // the starter current and shown.
        foreach (KeyCode key in new[] { KeyCode.Alpha0, KeyCode.Alpha3, KeyCode.Alpha1 })
        {
            // An idle frame before each press makes every key a fresh press.
            Frames(1);
            Frames(1, key);
            Assert.Same(starter, Weapons.currentWeapon);
            Assert.True(starter.activeSelf);
        }
    }

    [Fact]
    public void ASecondCopyOfAHeldWeaponAddsFiveToItsPoolAndGoes()
    {
        LoadQuietCity();
        Take("WaterBallonLauncher");
        GameObject launcher = Spawner.Enemies[3].GetComponent<MudBomberScript>().waterBallonLauncher;
        GameObject copy = Object.Instantiate(launcher, Player.transform.position, Quaternion.identity);
        // Instantiate adds "(Clone)" to the name, so the copy is renamed to match the held
        // launcher.
        copy.name = launcher.name;
        Frames(2);
        // The duplicate adds 5 to the launcher pool, taking it from 5 to 10, adds no slot and is
        // removed.
        Assert.Equal(10, Pool("WaterBallonLauncher").ammoCount);
        Assert.Equal(2, Weapons.weapons.Length);
        Assert.True(copy == null);
    }

    [Fact]
    public void StarterFiresOneFreeBulletAClickWithinItsCooldown()
    {
        LoadQuietCity();
        Put(new Vector3(0, 1, -30));
        Frames(1, KeyCode.Mouse0);
        Assert.Single(All("PlayerBullet(Clone)"));
        // The idle frame makes the second click a new one, which only the cooldown can refuse.
        Frames(1);
        Frames(1, KeyCode.Mouse0);
        Assert.Single(All("PlayerBullet(Clone)"));
        Frames(30);
        Frames(1, KeyCode.Mouse0);
        // After 30 frames the cooldown has passed and a second bullet appears, while the starter's
        // pool stays at 5, so its shots cost nothing.
        Assert.Equal(2, All("PlayerBullet(Clone)").Length);
        Assert.Equal(5, Pool("Starter Weapon").ammoCount);
    }

    [Fact]
    public void BaseWeaponFiresOneShotAClickForOneAmmo()
    {
        LoadQuietCity();
        Take("WaterBallonLauncher");
        // Holding the button for 90 frames fires once, taking the pool from 5 to 4.
        Frames(90, KeyCode.Mouse0);
        Assert.Equal(4, Pool("WaterBallonLauncher").ammoCount);
        Assert.NotNull(GameObject.Find("PlayerBomb(Clone)") ?? GameObject.Find("Explosion(Clone)"));
        Pool("WaterBallonLauncher").ammoCount = 0;
        // 60 frames let the cooldown pass, so only the empty pool can stop the next click.
        Frames(60);
        Frames(1, KeyCode.Mouse0);
        Assert.Empty(All("PlayerBomb(Clone)"));
        Assert.Equal(0, Pool("WaterBallonLauncher").ammoCount);
    }

    [Fact]
    public void AutomaticWeaponFiresOnceEveryCooldownWhileHeld()
    {
        LoadQuietCity();
        Take("Automatic Weapon");
        Frames(1, KeyCode.Mouse0);
        Assert.Equal(49, Pool("Automatic Weapon").ammoCount);
        Frames(59, KeyCode.Mouse0);
        // Over 60 held frames the gun fires 9 or 10 times in all, leaving 40 or 41.
        Assert.InRange(Pool("Automatic Weapon").ammoCount, 50 - 10, 50 - 9);
    }

    [Fact]
    public void ShotgunsFireTheirPelletsSpreadForOneAmmo()
    {
        LoadQuietCity();
        Take("Shotgun Weapon");
        Frames(1, KeyCode.Mouse0);
        Collider[] pellets = All("PlayerBullet(Clone)");
        // One click spawns 8 pellets for one ammo, taking the pool from 10 to 9.
        Assert.Equal(8, pellets.Length);
        Assert.Equal(9, Pool("Shotgun Weapon").ammoCount);
        Vector3 aim = GameObject.Find("WeaponOrigin").transform.forward;
        Assert.All(pellets, p => Assert.Equal(0.2f, p.GetComponent<PlayerBulletScript>().bulletSpeed));
        // For small angles the distance between unit vectors is close to the angle in radians; the
        // bound, 2·√2·3 degrees or about 0.148, is twice a tilt of 3 degrees on two axes at once.
        Assert.All(pellets, p => Assert.InRange(Vector3.Distance(aim, p.transform.forward), 0, 2 * Mathf.Sqrt(2) * 3 * System.MathF.PI / 180));
        Assert.True(pellets.Select(p => p.transform.forward.x).Distinct().Count() > 1);
        Frames(60, KeyCode.Mouse0);
        // Holding the button does not fire the plain shotgun again.
        Assert.Equal(9, Pool("Shotgun Weapon").ammoCount);

        Take("Auto Shotgun");
        Frames(60, KeyCode.Mouse0);
        // Held for 60 frames, the auto shotgun fires at least 3 times from its 5.
        Assert.InRange(Pool("Auto Shotgun").ammoCount, 0, 5 - 3);
    }

    [Fact]
    public void PlayerShotsHurtEnemiesAndChasingBulletsPassPlayerAndWaterShotsAndGoOnAnythingElse()
    {
        LoadQuietCity();
        Transform bullet = Weapons.currentWeapon.GetComponent<WeaponScriptBase>().weaponBullet;
        Transform stream = GameObject.Find("Automatic Weapon").GetComponent<WeaponScriptBase>().weaponBullet;
        EnemyScript enemy = Spawn<EnemyScript>(0, new Vector3(0, 1, -20));
        ChaserEnemyScript chaser = Spawn<ChaserEnemyScript>(1, new Vector3(-20, 1, 0));
        GameObject homing = Object.Instantiate(Spawner.Enemies[2].GetComponent<DoubleShooterEnemyScript>().Bullet, new Vector3(20, 1, 0), Quaternion.identity);
        Transform hit = Object.Instantiate(bullet, new Vector3(0, 1, -20.6f), Quaternion.identity);
        Transform onChaser = Object.Instantiate(bullet, new Vector3(-20, 1, -0.6f), Quaternion.identity);
        Transform onHoming = Object.Instantiate(bullet, new Vector3(20, 1, -0.3f), Quaternion.identity);
        Transform onPlayer = Object.Instantiate(bullet, Player.transform.position, Quaternion.identity);
        Transform onWater = Object.Instantiate(bullet, new Vector3(10, 1, -10), Quaternion.identity);
        Transform water = Object.Instantiate(stream, new Vector3(10, 1, -10), Quaternion.identity);
        Transform onFloor = Object.Instantiate(bullet, new Vector3(0, 0.1f, -10), Quaternion.identity);
        Frames(2);
        // The held weapon's bullet takes 30 from the enemy's 75 and from the chaser's 125.
        Assert.Equal(75 - 30, enemy.enemyHealth);
        Assert.Equal(125 - 30, chaser.enemyHealth);
        Assert.True(homing == null);
        // Bullets that meet an enemy, a chaser, a homing bullet or the floor are destroyed, and so
        // is the homing bullet itself.
        Assert.True(hit == null && onChaser == null && onHoming == null && onFloor == null);
        // A bullet on the player, a bullet on a water stream and the stream itself all remain.
        Assert.True(onPlayer != null && onWater != null && water != null);

        Object.Instantiate(stream, enemy.transform.position, Quaternion.identity);
        Frames(1);
        Assert.Equal(75 - 30 - 20, enemy.enemyHealth);

        // A shot that enters two enemies in the same step hits one of them.
        EnemyScript left = Spawn<EnemyScript>(0, new Vector3(-30, 1, -20)), right = Spawn<EnemyScript>(0, new Vector3(-29.1f, 1, -20));
        Object.Instantiate(bullet, new Vector3(-29.55f, 1, -20.6f), Quaternion.identity);
        Frames(1);
        // The two enemies stand 0.9 apart and lose 30 between them, so only one was hurt.
        Assert.Equal(2 * 75 - 30, left.enemyHealth + right.enemyHealth);
        Object.Instantiate(stream, new Vector3(-29.55f, 1, -20.3f), Quaternion.identity);
        Frames(1);
        // The stream likewise hurts only one of them, for 20.
        Assert.Equal(2 * 75 - 30 - 20, left.enemyHealth + right.enemyHealth);
    }

    [Fact]
    public void PlayerBombBlastsEveryEnemyInRangeOnceButNotOnThePlayer()
    {
        LoadQuietCity();
        Transform bomb = GameObject.Find("WaterBallonLauncher").GetComponent<WeaponScriptBase>().weaponBullet;
        EnemyScript near = Spawn<EnemyScript>(0, new Vector3(0, 1, -20)), far = Spawn<EnemyScript>(0, new Vector3(0, 1, -30));
        EnemyScript touching = Spawn<EnemyScript>(0, new Vector3(0.9f, 1, -20));
        ChaserEnemyScript chaser = Spawn<ChaserEnemyScript>(1, new Vector3(3, 1, -20));
        Transform held = Object.Instantiate(bomb, Player.transform.position, Quaternion.identity);
        // The bomb enters two enemies in the same step and still goes off once.
        Object.Instantiate(bomb, new Vector3(0.45f, 1, -21), Quaternion.identity);
        // Output captures what the frame logs, so the blast's sound lines can be counted.
        string output = Output(() => Frames(1));
        // The bomb takes 80 from both enemies it touches, leaving each at −5.
        Assert.Equal((75 - 80, 75 - 80), (near.enemyHealth, touching.enemyHealth));
        Assert.Equal(75, far.enemyHealth);
        Assert.Equal(125 - 80, chaser.enemyHealth);
        // Exactly one Splatter line means exactly one blast.
        Assert.Single(output.Split('\n'), line => line.StartsWith("[audio] Splatter"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        // The bomb placed on the player does not go off.
        Assert.True(held != null);
    }
}
