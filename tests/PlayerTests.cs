/*
 * Drives the player through simulated frames in a quiet city scene and checks movement, falling
 * and jumping, health limits and death, mouse look, the HUD and hurt flash, portals and pickups.
 * Each test loads a scene, places the player and feeds keys or mouse deltas for a set number of
 * frames. It then compares positions, rotations, component fields or the scene name with expected
 * values. Those values are per-frame amounts scaled by 60, which is how the fall test turns a
 * one-frame drop into a speed.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void WalksAlongItsForwardSprintsAndStrafes()
    {
        LoadQuietCity();
        Put(new Vector3(0, 1, -30));
        // A yaw of 90 degrees points the player's forward along +x, so W moves it along x, D moves
        // it toward −z and A moves it back toward +z.
        Player.transform.rotation = Quaternion.Euler(0, 90, 0);

        Frames(60, KeyCode.W);
        // Walking for 60 frames covers 12 units, from x 0 to 12.
        Near(new Vector3(12, 1, -30), Player.transform.position);
        Frames(60, KeyCode.W, KeyCode.LeftShift);
        // Sprinting for the same 60 frames covers 18 units, from 12 to 30.
        Near(new Vector3(30, 1, -30), Player.transform.position);
        Frames(60, KeyCode.D);
        // Strafing right for 60 frames moves z by 12, from −30 to −42, while x stays at 30.
        Near(new Vector3(30, 1, -42), Player.transform.position);
        Frames(30, KeyCode.A);
        // Half as many frames of A bring z back 6 units, to −36.
        Near(new Vector3(30, 1, -36), Player.transform.position);

        Movement.GetOldPos();
        Assert.Equal(Player.transform.localPosition, Movement.getPos);
    }

    [Fact]
    public void FallsNoFasterThanTerminalVelocityAndJumpsFromTheFloor()
    {
        LoadQuietCity();
        Assert.Equal(15.97f, Movement.terminalVelocity, 2);
        Put(new Vector3(0, 40, -30));
        float fastest = 0;
        for (int i = 0; i < 300; i++)
        {
            float y = Player.transform.position.y;
            Frames(1);
            // The per-frame drop times 60 gives units per second, and the largest such speed over
            // 300 frames must equal terminalVelocity, so the fall speeds up to that value and no
            // further.
            fastest = System.Math.Max(fastest, (y - Player.transform.position.y) * 60);
        }
        Assert.Equal(Movement.terminalVelocity, fastest, 2);
        Assert.Equal(1, Player.transform.position.y, 3);

        Frames(1, KeyCode.Space);
        // The first jump frame lifts the player 14/60 of a unit, a launch speed of 14 per second.
        Assert.Equal(1 + 14 / 60f, Player.transform.position.y, 3);
        Frames(30);
        Assert.True(Player.transform.position.y > 2);
        Frames(150);
        // After 181 frames in all, the player is back on the floor at y 1.
        Assert.Equal(1, Player.transform.position.y, 3);
    }

    [Fact]
    public void HealthIsCutToItsMaximumAndThePlayerDiesAtZero()
    {
        LoadQuietCity();
        Movement.playerHealth = 500;
        Frames(1);
        // A health of 500 is cut to 120 within one frame.
        Assert.Equal(120, Movement.playerHealth);
        Movement.playerHealth = 1;
        Frames(1);
        Assert.False(Movement.isDead);
        Assert.Equal("CityScene", Engine.SceneName);
        // The local keeps this scene's component, so isDead is read on the same object after the
        // switch to DeathScene.
        PlayerMovement movement = Movement;
        movement.playerHealth = 0;
        Frames(1);
        Assert.True(movement.isDead);
        Assert.Equal("DeathScene", Engine.SceneName);

        LoadQuietCity();
        Frames(1, KeyCode.Escape);
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void MouseTurnsTheBodyAndPitchesTheCameraUntilThePlayerDies()
    {
        LoadQuietCity();
        Transform camera = GameObject.Find("Main Camera").transform;
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Engine.SetInput(new KeyCode[0], 3, 0.6f);
        Engine.Frame();
        // A horizontal delta of 3 turns the body 5 degrees, and a vertical delta of 0.6 tilts the
        // camera up 1 degree, shown as 359, so both axes scale by 5/3.
        Assert.Equal(5, Player.transform.localEulerAngles.y, 3);
        Assert.Equal(360 - 1, camera.localEulerAngles.x, 3);
        Engine.SetInput(new KeyCode[0], 0, -200);
        Engine.Frame();
        // A delta of −200 would pitch the camera more than 300 degrees, yet it ends looking
        // straight down, so pitch stops at 90 degrees.
        Near(new Vector3(0, -1, 0), camera.forward);

        Movement.playerHealth = 0;
        Transform player = Player.transform;
        Quaternion body = player.rotation, view = camera.localRotation;
        Engine.SetInput(new KeyCode[0], 30, 30);
        Engine.Frame();
        // Once health is zero, one frame unlocks the cursor, and mouse deltas no longer change the
        // body or camera rotation.
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(body, player.rotation);
        Assert.Equal(view, camera.localRotation);
    }

    [Fact]
    public void HudShowsHealthAmmoAndWaveAndFlashesRedAfterAHit()
    {
        Frames(5);
        Load("CityScene");
        GameObject panel = Player.GetComponent<HurtFlashScript>().panel;
        TextScript texts = GameObject.Find("TextScript").GetComponent<TextScript>();
        // Joins the HealthText and AmmoText labels and the three TextScript texts into one
        // slash-separated string.
        string Hud() => $"{GameObject.Find("HealthText").GetComponent<UnityEngine.UI.Text>().text}/{GameObject.Find("AmmoText").GetComponent<UnityEngine.UI.Text>().text}/{texts.playerHealthText.text}/{texts.playerAmmoText.text}/{texts.waveText.text}";
        Assert.Equal("Health: 100/Ammo: 5/100/0/1", Hud());
        Assert.False(panel.activeSelf);

        Movement.LoseHealth(7);
        Take("Automatic Weapon");
        Frames(1);
        Assert.Equal("Health: 93/Ammo: 50/93/50/1", Hud());
        Take("WaterBallonLauncher");
        Frames(1);
        // Switching to the launcher changes only the AmmoText label, to 5; the TextScript ammo
        // text keeps 50.
        Assert.Equal("Health: 93/Ammo: 5/93/50/1", Hud());

        Player.GetComponent<HurtFlashScript>().Hurt();
        Frames(1);
        Assert.True(panel.activeSelf);
        Frames(12);
        // The flash shows on the frame after Hurt and is gone 12 frames later.
        Assert.False(panel.activeSelf);
        foreach (string tag in new[] { "Bullet", "Chaser", "Untagged" })
        {
            var touch = new GameObject("Touch") { tag = tag };
            touch.AddComponent<SphereCollider>().isTrigger = true;
            touch.transform.position = Player.transform.position;
            Frames(2);
            // A trigger tagged Bullet or Chaser on the player starts the flash within 2 frames,
            // but an Untagged one does not.
            Assert.Equal(tag != "Untagged", panel.activeSelf);
            Object.Destroy(touch);
            // 13 idle frames let any flash end before the next tag is tried.
            Frames(13);
        }
    }

    [Fact]
    public void CrouchingPlayerGoesToThePairedPortalWhichWaitsUntilLeft()
    {
        LoadQuietCity();
        GameObject portalA = GameObject.Find("PortalA"), portalB = GameObject.Find("PortalB");
        Put(portalA.transform.position);
        Frames(1);
        Near(portalB.transform.position, Player.transform.position);
        Assert.True(Player.GetComponent<CharacterController>().enabled);
        // PortalB reports outOfCol false while the player stands in it, and 10 more frames leave
        // the player there rather than sending it back.
        Assert.False(portalB.GetComponent<PortalScript>().outOfCol);
        Frames(10);
        Near(portalB.transform.position, Player.transform.position);

        Put(new Vector3(10, 1, -20));
        Frames(1);
        Assert.True(portalB.GetComponent<PortalScript>().outOfCol);
        // With the Animator in Run, standing on the armed PortalB leaves the player where it is.
        Player.GetComponent<Animator>().Play("Run");
        Put(portalB.transform.position);
        Frames(5);
        Near(portalB.transform.position, Player.transform.position);
    }

    [Fact]
    public void PickupsAddAmmoToTheHeldOrNamedWeaponAndHealthOnceForThePlayerOnly()
    {
        LoadQuietCity();
        Take("Automatic Weapon");
        Put(GameObject.Find("AmmoPickup").transform.position);
        Frames(1);
        // With the automatic weapon held, the generic AmmoPickup adds 10 to its pool, taking it
        // from 50 to 60.
        Assert.Equal(60, Pool("Automatic Weapon").ammoCount);
        Frames(1, KeyCode.Alpha1);
        Put(GameObject.Find("AutomaticAmmoPickup").transform.position);
        Frames(1);
        // The named pickup still adds 10 to the automatic pool, from 60 to 70, while the starter
        // is held and keeps its 5.
        Assert.Equal(70, Pool("Automatic Weapon").ammoCount);
        Assert.Equal(5, Pool("Starter Weapon").ammoCount);
        Assert.Null(GameObject.Find("AmmoPickup"));
        Assert.Null(GameObject.Find("AutomaticAmmoPickup"));

        GameObject drop = Object.Instantiate(Spawner.Enemies[0].GetComponent<EnemyScript>().ammoDrop, Player.transform.position, Quaternion.identity);
        drop.GetComponent<AddToSpecificWeapon>().weaponName = "Shotgun Weapon";
        Frames(1);
        // The player has no Shotgun Weapon pool, so the drop creates none and is still removed;
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null would not.
        Assert.Null(Pool("Shotgun Weapon"));
        Assert.True(drop == null);

        GameObject health = GameObject.Find("HealthPickup");
        GameObject chaser = Spawn<Transform>(1, health.transform.position).gameObject;
        Frames(1);
        Assert.True(health != null);
        Object.Destroy(chaser);
        Frames(1);
        Player.AddComponent<SphereCollider>();
        Put(health.transform.position);
        Frames(1);
        // With an added SphereCollider, stepping on the pickup raises health from 100 to 110 and
        // removes the pickup.
        Assert.Equal(110, Movement.playerHealth);
        Assert.True(health == null);
    }
}
