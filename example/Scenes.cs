/*
 * Builds each scene's objects in code. Register binds five scene names to builders, and four of
 * them share Menu, which makes a ToGame object and an AudioManager. City makes the floor, the
 * player with its ground check, camera and weapon origin as children, and the HUD. It also makes
 * an inactive Prefabs root holding templates for shots, bombs, drops, a launcher and enemies,
 * which the placed weapons, the enemy spawner and the mud bomber refer to. Make, Trigger and the
 * Shot, Bomb, Weapon, Enemy and ShootPoint helpers set names, tags, local positions and inspector
 * values. Builders run while Engine.building is set, so Awake waits until LoadScene wakes the
 * active roots.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code in place of Unity's scene files, with the values the inspector
/// would hold. Art is left out; clips are blank.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The engine keeps one builder per name, so registering a name again replaces its builder.
        Engine.RegisterScene("MainMenu", Menu);
        Engine.RegisterScene("InfoScene", Menu);
        Engine.RegisterScene("InfoScene2", Menu);
        Engine.RegisterScene("DeathScene", Menu);
        Engine.RegisterScene("CityScene", City);
    }

    static void Menu()
    {
        Make("Menu").AddComponent<ToGame>();
        Audio();
    }

    static void Audio()
    {
        AudioManager manager = Make("AudioManager").AddComponent<AudioManager>();
        // With i from 0 to 2, the names are Splatter1, Splatter2 and Splatter3, each with a blank
        // clip of the same name.
        manager.sounds = new Sound[3];
        for (int i = 0; i < 3; i++)
        {
            manager.sounds[i] = new Sound { name = "Splatter" + (i + 1), clip = new AudioClip("Splatter" + (i + 1)) };
        }
    }

    /// <summary>
    /// The parent is set before the position, so the position is local to the parent. For example,
    /// a child made at (0, -1, 0) under a root at (0, 1, 0) sits at world y 0.
    /// </summary>
    static GameObject Make(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.localPosition = position;
        return o;
    }

    static T Trigger<T>(GameObject o) where T : Collider, new()
    {
        T collider = o.AddComponent<T>();
        collider.isTrigger = true;
        return collider;
    }

    static void City()
    {
        // The floor is a box 1 high centred at y -0.5, so its top face is at y 0, and it is 400 by
        // 400 wide.
        var floor = Make("Floor", new Vector3(0, -0.5f, 0), tag: "Floor");
        floor.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);

        var player = Make("FirstPersonPlayer", new Vector3(0, 1, 0), tag: "Player");
        player.layer = LayerMask.NameToLayer("Player");
        // GroundCheck sits at world y 0, the floor's top. While nothing is rotated, the camera is
        // at y 1.6 and the weapon origin at (0, 1.4, 1).
        var groundCheck = Make("GroundCheck", new Vector3(0, -1, 0), player.transform);
        var camera = Make("Main Camera", new Vector3(0, 0.6f, 0), player.transform);
        var weaponOrigin = Make("WeaponOrigin", new Vector3(0, -0.2f, 1), camera.transform);
        var movement = player.AddComponent<PlayerMovement>();
        movement.controller = player.AddComponent<CharacterController>();
        movement.groundTransform = groundCheck.transform;
        player.AddComponent<PlayerWeaponScript>().weaponOriginPoint = weaponOrigin.transform;
        player.AddComponent<Animator>().Play("MOB1_M1_Crouch_Idle");
        camera.AddComponent<MouseLook>().playerBody = player.transform;

        var hud = Make("HUD");
        // Text and script share one object, and Program's Screen finds these two objects by name
        // and prints their text.
        Make("HealthText", parent: hud.transform).AddComponent<Text>().gameObject.AddComponent<HealthScript>();
        Make("AmmoText", parent: hud.transform).AddComponent<Text>().gameObject.AddComponent<AmmoTextScript>();
        TextScript texts = Make("TextScript", parent: hud.transform).AddComponent<TextScript>();
        texts.playerHealthText = Make("PlayerHealthText", parent: hud.transform).AddComponent<Text>();
        texts.playerAmmoText = Make("PlayerAmmoText", parent: hud.transform).AddComponent<Text>();
        texts.waveText = Make("WaveText", parent: hud.transform).AddComponent<Text>();
        // The panel is created active, so Screen prints HURT until something deactivates it.
        player.AddComponent<HurtFlashScript>().panel = Make("HurtPanel", parent: hud.transform);

        // Prefabs lie under an inactive parent until they are copied.
        var prefabs = Make("Prefabs");
        // Because the parent is inactive, the templates below get no Awake, Start or Update, and
        // Find skips them. Each child still keeps activeSelf true, so a copy made by Instantiate
        // is an active root and is woken.
        prefabs.SetActive(false);
        Transform explosion = Make("Explosion", parent: prefabs.transform).AddComponent<ParticleSystem>().transform;
        explosion.gameObject.AddComponent<ParticleScript>();

        GameObject playerBullet = Shot<PlayerBulletScript>("PlayerBullet", "WaterBullet", prefabs.transform, 30, 0.5f).gameObject;
        GameObject waterStream = Shot<PlayerWaterStreamScript>("WaterStream", "WaterBullet", prefabs.transform, 20, 0.5f).gameObject;
        GameObject enemyBullet = Shot<BulletScript>("Bullet", "Bullet", prefabs.transform, 2, 0.3f).gameObject;
        // The player bomb deals 80 within a range of 4 and the mud bomb 15 within 3. Both hand
        // their explosion to the shared Explosion template.
        GameObject playerBomb = Bomb<PlayerBombProjectileScript>("PlayerBomb", prefabs.transform, 80, 4, 0.3f, explosion).gameObject;
        GameObject mudBomb = Bomb<MudBombScript>("MudBomb", prefabs.transform, 15, 3, 0.2f, explosion).gameObject;

        var chasingBullet = Make("ChasingBullet", parent: prefabs.transform, tag: "Chaser");
        Trigger<SphereCollider>(chasingBullet).radius = 0.2f;
        var chasingBulletScript = chasingBullet.AddComponent<ChasingBullet>();
        chasingBulletScript.damage = 5;
        chasingBulletScript.bulletSpeed = 8;

        var healthDrop = Make("HealthDrop", parent: prefabs.transform);
        Trigger<BoxCollider>(healthDrop);
        healthDrop.AddComponent<AddHealthScript>();
        var ammoDrop = Make("AmmoDrop", parent: prefabs.transform);
        Trigger<BoxCollider>(ammoDrop);
        ammoDrop.AddComponent<AddToSpecificWeapon>();

        Transform bombs = playerBomb.transform;
        // The launcher template stays under Prefabs with an empty weaponName and the player bomb
        // as its bullet. It is copied into the world below and handed to the mud bomber.
        var launcher = Weapon<WeaponScriptBase>("WaterBallonLauncher", "", new Vector3(0, 0, 0), prefabs.transform, bombs);
        launcher.fireCooldown = 1;

        // The player's starter weapon, held at the weapon origin from the start.
        var starter = Make("Starter Weapon", parent: weaponOrigin.transform).AddComponent<StarterWeaponScript>();
        starter.weaponName = "Starter Weapon";
        starter.weaponBullet = playerBullet.transform;

        // Weapons lying ahead of the player.
        var automatic = Weapon<AutomaticWeaponScript>("Automatic Weapon", "Automatic Weapon", new Vector3(0, 1, 4), null, waterStream.transform);
        automatic.fireCooldown = 0.1f;
        automatic.startingAmmo = 50;
        Weapon<ShotgunWeaponScript>("Shotgun Weapon", "Shotgun Weapon", new Vector3(-3, 1, 4), null, playerBullet.transform).startingAmmo = 10;
        Weapon<AutoShotgunScript>("Auto Shotgun", "Auto Shotgun", new Vector3(3, 1, 4), null, playerBullet.transform).fireCooldown = 0.3f;
        // While building, Instantiate does not wake the copy; LoadScene wakes it with the other
        // active roots. The rename drops the (Clone) suffix. The copy's weaponBullet still points
        // at the PlayerBomb template, which lies outside the copied hierarchy.
        Object.Instantiate(launcher.gameObject, new Vector3(6, 1, 4), Quaternion.identity).name = "WaterBallonLauncher";

        // Pickups behind the player.
        Trigger<BoxCollider>(Make("AmmoPickup", new Vector3(-3, 1, -4))).gameObject.AddComponent<AddAmmoScript>();
        Trigger<BoxCollider>(Make("HealthPickup", new Vector3(0, 1, -4))).gameObject.AddComponent<AddHealthScript>();
        var specific = Trigger<BoxCollider>(Make("AutomaticAmmoPickup", new Vector3(3, 1, -4))).gameObject.AddComponent<AddToSpecificWeapon>();
        specific.weaponName = "Automatic Weapon";

        // Enemy prefabs: a nav mesh agent, a trigger collider and shoot points as children.
        var shooter = Enemy<EnemyScript>("Enemy", "Enemy", prefabs.transform);
        shooter.Bullet = enemyBullet;
        shooter.shootPoint = ShootPoint(shooter.transform, 0);
        shooter.ammoDrop = ammoDrop;
        var chaser = Enemy<ChaserEnemyScript>("Chaser", "Chaser", prefabs.transform);
        chaser.damage = 10;
        chaser.healthDrop = healthDrop;
        var doubleShooter = Enemy<DoubleShooterEnemyScript>("DoubleShooter", "Enemy", prefabs.transform);
        doubleShooter.gameObject.AddComponent<Animator>();
        doubleShooter.Bullet = chasingBullet;
        doubleShooter.shootPoint = ShootPoint(doubleShooter.transform, -0.4f);
        doubleShooter.shootPoint2 = ShootPoint(doubleShooter.transform, 0.4f);
        doubleShooter.ammoDrop = ammoDrop;
        var mudBomber = Enemy<MudBomberScript>("MudBomber", "Enemy", prefabs.transform);
        mudBomber.Bullet = mudBomb;
        mudBomber.shootPoint = ShootPoint(mudBomber.transform, 0);
        mudBomber.ammoDrop = ammoDrop;
        mudBomber.waterBallonLauncher = launcher.gameObject;
        var kamikaze = Enemy<KamikazeScript>("Kamikaze", "Enemy", prefabs.transform);
        kamikaze.explodeRange = 2;
        kamikaze.damage = 20;
        kamikaze.range = 3;
        kamikaze.exploion = explosion;

        // The three spawn points are at local x -4, 0 and 4, which puts them at world (-4, 1, 30),
        // (0, 1, 30) and (4, 1, 30).
        var spawner = Make("EnemySpawner", new Vector3(0, 1, 30), tag: "EnemySpawner");
        for (int i = -1; i <= 1; i++)
        {
            Make("SpawnPoint", new Vector3(4 * i, 0, 0), spawner.transform);
        }
        spawner.AddComponent<SpawnerScript>().Enemies = new[] { shooter.gameObject, chaser.gameObject, doubleShooter.gameObject, mudBomber.gameObject, kamikaze.gameObject };

        Audio();
        Make("SkyDome").AddComponent<SkyDomeScript>().material = new Material();
        Make("Directional Light", new Vector3(0, 10, 0)).AddComponent<LightScript>();
        var portalA = Make("PortalA", new Vector3(-10, 1, 0));
        var portalB = Make("PortalB", new Vector3(10, 1, 0));
        // Two passes link the portals both ways: A sends to B and B sends to A.
        foreach (var (from, to) in new[] { (portalA, portalB), (portalB, portalA) })
        {
            Trigger<BoxCollider>(from).size = new Vector3(2, 2, 2);
            var portal = from.AddComponent<PortalScript>();
            portal.OtherPortalDestination = to;
            portal.outOfCol = true;
        }
        Make("GameController").AddComponent<GameController>();
        Make("GameControllerScript").AddComponent<GameControllerScript>();
    }

    static T Shot<T>(string name, string tag, Transform prefabs, int damage, float speed) where T : BulletScript, new()
    {
        var shot = Make(name, parent: prefabs, tag: tag);
        Trigger<SphereCollider>(shot).radius = 0.2f;
        T script = shot.AddComponent<T>();
        script.damage = damage;
        script.bulletSpeed = speed;
        return script;
    }

    // A bomb is thrown up by its Rigidbody and blasts everything within range.
    static T Bomb<T>(string name, Transform prefabs, int damage, float range, float speed, Transform explosion) where T : MudBombScript, new()
    {
        var bomb = Make(name, parent: prefabs);
        Trigger<SphereCollider>(bomb).radius = 0.3f;
        // T must derive from MudBombScript, whose damage, range, bulletSpeed and exploion fields
        // are set here for both bombs.
        bomb.AddComponent<Rigidbody>();
        T script = bomb.AddComponent<T>();
        script.damage = damage;
        script.range = range;
        script.bulletSpeed = speed;
        script.exploion = explosion;
        return script;
    }

    /// <summary>
    /// Each weapon gets a trigger box, an Animator and a WeaponLight child 0.5 above it. The
    /// position is local to the parent, or a world position when the parent is null.
    /// </summary>
    static T Weapon<T>(string name, string weaponName, Vector3 position, Transform parent, Transform bullet) where T : WeaponScriptBase, new()
    {
        var weapon = Make(name, position, parent);
        Trigger<BoxCollider>(weapon);
        weapon.AddComponent<Animator>();
        Make("WeaponLight", new Vector3(0, 0.5f, 0), weapon.transform);
        T script = weapon.AddComponent<T>();
        script.weaponName = weaponName;
        script.weaponBullet = bullet;
        return script;
    }

    static T Enemy<T>(string name, string tag, Transform prefabs) where T : MonoBehaviour, new()
    {
        var enemy = Make(name, default, prefabs, tag);
        enemy.AddComponent<NavMeshAgent>();
        Trigger<BoxCollider>(enemy).size = new Vector3(1, 2, 1);
        return enemy.AddComponent<T>();
    }

    static Transform ShootPoint(Transform enemy, float x) => Make("ShootPoint", new Vector3(x, 0.5f, 0.8f), enemy).transform;
}
