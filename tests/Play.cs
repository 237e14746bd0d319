/*
 * Base class for the tests: the constructor registers scenes, resets the engine and seeds Random
 * with 1 so that chance-based results repeat, and the helpers load scenes, step frames with keys
 * held, capture console output, and find, spawn, place and compare objects. Tests run one at a
 * time because they all share the engine's static state and Console.Out.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test afresh, loads the scenes that example/ builds, and runs frames with input held.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Scenes.Register();
        Engine.Reset();
        UnityEngine.Random.InitState(1);
    }

    protected static GameObject Player => GameObject.Find("FirstPersonPlayer");
    protected static PlayerMovement Movement => Player.GetComponent<PlayerMovement>();
    protected static SpawnerScript Spawner => GameObject.Find("EnemySpawner").GetComponent<SpawnerScript>();

    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        // One frame runs after the load, so the scene's objects have had a frame before the test
        // reads them.
        Engine.Frame();
    }

    // CityScene with the first wave gone and no further waves, so that a test places its own enemies.
    protected static void LoadQuietCity()
    {
        Load("CityScene");
        foreach (Collider enemy in All("Enemy(Clone)"))
        {
            UnityEngine.Object.Destroy(enemy.gameObject);
        }
        Spawner.enemyAmount = 1000;
        // Destroy takes effect in a frame, so one frame runs before the test spawns its own
        // enemies.
        Frames(1);
    }

    protected static void Frames(int count, params KeyCode[] keys)
    {
        // Input is set even with no keys, so a call without keys releases the keys an earlier call
        // held.
        Engine.SetInput(keys);
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    protected static string Output(Action act)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            // Restoring in finally keeps a failing assertion inside act from leaving the console
            // redirected for later tests.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Finds only active objects with an enabled collider within 1000 units of the origin, triggers
    /// included.
    /// </summary>
    protected static Collider[] All(string name) => Physics.OverlapSphere(Vector3.zero, 1000).Where(c => c.name == name).ToArray();

    protected static T Spawn<T>(int enemy, Vector3 position)
    {
        return UnityEngine.Object.Instantiate(Spawner.Enemies[enemy], position, Quaternion.identity).GetComponent<T>();
    }

    protected static void Put(Vector3 position) => Player.transform.position = position;

    // Walks the player into a weapon lying in the scene.
    protected static void Take(string weapon)
    {
        Put(GameObject.Find(weapon).transform.position);
        Frames(1);
    }

    protected static AmmoScript Pool(string gun) => Player.GetComponent<PlayerWeaponScript>().GetAmmoWithWeaponName(gun);

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, got {actual}");
    }
}
