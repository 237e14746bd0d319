/*
 * Tests each enemy type by spawning copies from the spawner's enemy list into a quiet city,
 * running frames, then checking positions, bullet counts, player health, audio lines and drops.
 * Seen gathers the bullets present after each frame into a set, and Deaths kills spawned copies by
 * setting their enemyHealth field through reflection and then collects the drops they leave. Drop
 * tests rely on the Random seed that Play sets, so their counts repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    // Runs frames and returns, after each, how many objects of that name have been seen so far.
    static List<int> Seen(string name, int frames)
    {
        var seen = new HashSet<Collider>();
        var counts = new List<int>();
        for (int i = 0; i < frames; i++)
        {
            Frames(1);
            // A bullet destroyed later stays in the set, so each count is the number of distinct
            // bullets seen so far, not how many are alive.
            seen.UnionWith(All(name));
            counts.Add(seen.Count);
        }
        return counts;
    }

    // Kills copies of an enemy one by one where they stand, and returns the drops they leave.
    static Collider[] Deaths(int enemy, int count, string drop)
    {
        for (int i = 0; i < count; i++)
        {
            MonoBehaviour script = Spawn<MonoBehaviour>(enemy, new Vector3(0, 1, -45));
            // GetField finds the public field by name, so this works for every enemy script that
            // has one; -1 is used because zero health does not kill, as the tests below show.
            script.GetType().GetField("enemyHealth").SetValue(script, -1);
            Frames(1);
            // A destroyed component compares equal to null, as Unity objects do, so this checks
            // that the enemy died within the one frame.
            Assert.True(script == null);
        }
        // This needs the kill counter to be zero when Deaths starts, which is why the tests remove
        // other enemies with Object.Destroy and not through their health.
        Assert.Equal(count, Spawner.enemiesKilled);
        return All(drop);
    }

    [Fact]
    public void ShooterStandsFarRunsCloserAndFiresVolleysThatHurtThePlayer()
    {
        LoadQuietCity();
        EnemyScript far = Spawn<EnemyScript>(0, new Vector3(0, 1, -45));
        EnemyScript runner = Spawn<EnemyScript>(0, new Vector3(-35, 1, 0));
        EnemyScript close = Spawn<EnemyScript>(0, new Vector3(4, 1, 1));
        List<int> shots = null;
        // Output captures this window's console text, so the Splatter audio lines can be counted
        // after both windows.
        string output = Output(() => shots = Seen("Bullet(Clone)", 60));
        Near(new Vector3(0, 1, -45), far.transform.position);
        // After 60 frames the runner has closed from x -35 to about -31.5, while the shooters at
        // 45 units and at about 4 units out have not moved.
        Near(new Vector3(-31.5f, 1, 0), runner.transform.position, 0.1f);
        Near(new Vector3(4, 1, 1), close.transform.position);
        // One bullet is seen in the first frame and a second one by the 36th.
        Assert.Equal(new[] { 1, 2 }, new[] { shots[0], shots[35] });
        output += Output(() => shots = Seen("Bullet(Clone)", 150));
        // The set starts empty again, so this window sees one bullet through frame 116 and a
        // second one by frame 150.
        Assert.Equal(new[] { 1, 1 }, new[] { shots[0], shots[115] });
        Assert.Equal(2, shots[149]);
        // Four hits of two points each over both windows, matched by the four Splatter lines.
        Assert.Equal(100 - 4 * 2, Movement.playerHealth);
        Assert.Equal(4, output.Split('\n').Count(line => line.StartsWith("[audio] Splatter")));

        // The bullet is instantiated on its own, with no enemy script involved, and must remove
        // itself within one frame.
        Transform bullet = Object.Instantiate(close.Bullet, new Vector3(0, 0.1f, -10), Quaternion.identity).transform;
        Frames(1);
        Assert.True(bullet == null);
    }

    [Fact]
    public void ShooterDiesBelowZeroHealthAndDropsAutomaticAmmoAboutHalfTheTime()
    {
        LoadQuietCity();
        EnemyScript enemy = Spawn<EnemyScript>(0, new Vector3(0, 1, -45));
        // Health of exactly zero leaves the enemy alive, so death needs a value below zero.
        enemy.enemyHealth = 0;
        Frames(1);
        Assert.True(enemy != null);
        // Removing it with Destroy keeps it out of enemiesKilled, which Deaths compares with its
        // own count.
        Object.Destroy(enemy.gameObject);
        Frames(1);

        Collider[] drops = Deaths(0, 40, "AmmoDrop(Clone)");
        // With the seeded Random, 40 deaths must give between 10 and 30 drops, a wide band around
        // one in two.
        Assert.InRange(drops.Length, 10, 30);
        Assert.All(drops, d => Assert.Equal(("Automatic Weapon", 10), (d.GetComponent<AddToSpecificWeapon>().weaponName, d.GetComponent<AddToSpecificWeapon>().addedAmmo)));
    }

    [Fact]
    public void ChaserRunsAtThePlayerHurtsOnceATouchAndLeavesHealthWhenKilled()
    {
        LoadQuietCity();
        ChaserEnemyScript chaser = Spawn<ChaserEnemyScript>(1, new Vector3(0, 1, -10));
        ChaserEnemyScript far = Spawn<ChaserEnemyScript>(1, new Vector3(0, 1, -110));
        Frames(60);
        // After 60 frames the chaser has run 3.5 units toward the player and stopped at z -6.5.
        Near(new Vector3(0, 1, -6.5f), chaser.transform.position, 0.1f);
        Frames(120);
        // 120 more frames in contact take only 10 points, so the chaser hurts once per touch, not
        // once per frame.
        Assert.Equal(90, Movement.playerHealth);
        // The chaser 110 units out has not moved at all.
        Near(new Vector3(0, 1, -110), far.transform.position);

        chaser.enemyHealth = 0;
        Frames(1);
        Assert.True(chaser != null);
        // LoseHealth(1) takes health from 0 to -1, which is what kills.
        chaser.LoseHealth(1);
        // The position is read now, because the transform is gone once the next frame destroys the
        // chaser.
        Vector3 place = chaser.transform.position;
        Frames(1);
        Assert.Equal(1, Spawner.enemiesKilled);
        Near(place, GameObject.Find("HealthDrop(Clone)").transform.position);
    }

    [Fact]
    public void DoubleShooterRunsFiresFromBothPointsAndDropsShotgunAmmo()
    {
        LoadQuietCity();
        DoubleShooterEnemyScript shooter = Spawn<DoubleShooterEnemyScript>(2, new Vector3(0, 1, -15));
        List<int> shots = Seen("ChasingBullet(Clone)", 70);
        Assert.True(shooter.anim.GetBool("IsRunning"));
        // Counts go 2, 4, 6: each volley adds two bullets at once, one from each firing point.
        Assert.Equal(new[] { 2, 4, 6 }, new[] { shots[0], shots[31], shots[69] });
        Frames(180);
        Assert.False(shooter.anim.GetBool("IsRunning"));
        Object.Destroy(shooter.gameObject);
        Frames(200);

        // Health and the hurt panel are reset so that the 95 and the active panel checked below
        // can come only from the homing bullet.
        Movement.playerHealth = 100;
        Player.GetComponent<HurtFlashScript>().panel.SetActive(false);
        GameObject homing = Object.Instantiate(shooter.Bullet, new Vector3(8, 1, 0), Quaternion.identity);
        Frames(30);
        // In 30 frames the homing bullet has moved from x 8 to about x 4.
        Near(new Vector3(4, 1, 0), homing.transform.position, 0.2f);
        string output = Output(() => Frames(30));
        Assert.True(homing == null);
        Assert.Equal(95, Movement.playerHealth);
        Assert.True(Player.GetComponent<HurtFlashScript>().panel.activeSelf);
        Assert.Contains("[audio] Splatter", output);

        Collider[] drops = Deaths(2, 40, "AmmoDrop(Clone)");
        Assert.InRange(drops.Length, 10, 30);
        Assert.All(drops, d => Assert.Equal(("Shotgun Weapon", 15), (d.GetComponent<AddToSpecificWeapon>().weaponName, d.GetComponent<AddToSpecificWeapon>().addedAmmo)));
    }

    [Fact]
    public void MudBombsArcAndBlastOnTheFloorOrThePlayer()
    {
        LoadQuietCity();
        GameObject bombPrefab = Spawner.Enemies[3].GetComponent<MudBomberScript>().Bullet;
        Transform bomb = Object.Instantiate(bombPrefab, new Vector3(20, 1, 0), Quaternion.identity).transform;
        Frames(10);
        // After 10 frames the bomb has risen above y 1.5 and moved more than 1.5 along z, so it
        // travels in an arc.
        Assert.True(bomb.position.y > 1.5f && bomb.position.z > 1.5f);
        string output = Output(() => Frames(120));
        Assert.True(bomb == null);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Contains("[audio] Splatter", output);
        // The blast on the floor 20 units away leaves the player's health at 100.
        Assert.Equal(100, Movement.playerHealth);

        Object.Instantiate(bombPrefab, Player.transform.position, Quaternion.identity);
        Frames(2);
        // A bomb placed on the player costs 15 points within two frames.
        Assert.Equal(85, Movement.playerHealth);
        Assert.True(Player.GetComponent<HurtFlashScript>().panel.activeSelf);

        // At the player's feet it enters the player and the floor in the same step, and goes off once.
        Object.Instantiate(bombPrefab, Player.transform.position - new Vector3(0, 0.9f, 0), Quaternion.identity);
        output = Output(() => Frames(1));
        // Health falls from 85 to 70, a single 15-point blast.
        Assert.Equal(70, Movement.playerHealth);
        Assert.Single(output.Split('\n'), line => line.StartsWith("[audio] Splatter"));
    }

    [Fact]
    public void MudBomberAlwaysDropsLauncherAmmoAndSometimesALauncherToPickUp()
    {
        LoadQuietCity();
        Collider[] drops = Deaths(3, 100, "AmmoDrop(Clone)");
        Assert.Equal(100, drops.Length);
        Assert.All(drops, d => Assert.Equal(("WaterBallonLauncher", 1), (d.GetComponent<AddToSpecificWeapon>().weaponName, d.GetComponent<AddToSpecificWeapon>().addedAmmo)));
        // Only launchers near the death spot at z -45 are counted, so any launcher elsewhere in
        // the scene is left out.
        Collider[] launchers = All("WaterBallonLauncher").Where(l => l.transform.position.z < -40).ToArray();
        // With the seeded Random, between 1 and 15 of the 100 deaths leave a launcher.
        Assert.InRange(launchers.Length, 1, 15);

        Put(launchers[0].transform.position);
        Frames(1);
        // Standing on the launcher for one frame makes it the player's current weapon.
        Assert.Same(launchers[0].gameObject, Player.GetComponent<PlayerWeaponScript>().currentWeapon);
    }

    [Fact]
    public void KamikazeExplodesInRangeOnTouchOrWhenShotDown()
    {
        LoadQuietCity();
        Spawn<KamikazeScript>(4, new Vector3(0, 1, -30)).enemyHealth = -1;
        Frames(1);
        // Shot down 30 units away it is counted as a kill and explodes, but the player keeps all
        // 100 health.
        Assert.Equal((1, 100), (Spawner.enemiesKilled, Movement.playerHealth));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));

        KamikazeScript inRange = Spawn<KamikazeScript>(4, new Vector3(0, 1, -1.8f));
        // At 1.8 units it explodes by itself within two frames, costing 20 health.
        Frames(2);
        Assert.True(inRange == null);
        Assert.Equal((2, 80), (Spawner.enemiesKilled, Movement.playerHealth));
        Assert.True(Player.GetComponent<HurtFlashScript>().panel.activeSelf);

        KamikazeScript touching = Spawn<KamikazeScript>(4, new Vector3(0, 1, -0.9f));
        // An explode range of zero leaves only the touch to set it off, which costs another 20.
        touching.explodeRange = 0;
        Frames(1);
        Assert.Equal((3, 60), (Spawner.enemiesKilled, Movement.playerHealth));

        // In range and shot down in the same frame, it still explodes once.
        Spawn<KamikazeScript>(4, new Vector3(0, 1, -1.8f)).enemyHealth = -1;
        Frames(1);
        // Kills go from 3 to 4 and health from 60 to 40: one kill and one 20-point blast.
        Assert.Equal((4, 40), (Spawner.enemiesKilled, Movement.playerHealth));
    }

    [Fact]
    public void WavesStartWithThreeShootersAndGrowByTwoWhenAllAreKilled()
    {
        Load("CityScene");
        Collider[] first = All("Enemy(Clone)");
        // The first wave is three shooters, each standing within 0.1 of a spawn point.
        Assert.Equal((1, 3, 3), (Spawner.waveNum, Spawner.enemyAmount, first.Length));
        Assert.All(first, e => Assert.Contains(Spawner.spawners, p => Vector3.Distance(p.transform.position, e.transform.position) < 0.1f));

        foreach (Collider enemy in first)
        {
            enemy.GetComponent<EnemyScript>().enemyHealth = -1;
        }
        // Two frames let the deaths register and the next wave spawn, which also prints the wave
        // number.
        string output = Output(() => Frames(2));
        Assert.Contains("Wave:2", output);
        Assert.Equal((2, 5), (Spawner.waveNum, Spawner.enemyAmount));
        string[] types = { "Enemy(Clone)", "Chaser(Clone)", "DoubleShooter(Clone)", "MudBomber(Clone)", "Kamikaze(Clone)" };
        // The second wave holds five enemies, counted over all five enemy types.
        Assert.Equal(5, types.Sum(t => All(t).Length));
    }
}
