using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test afresh in a scene that example/ builds, and runs frames with input held.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Scenes.Register();
        Engine.Reset();
        Random.InitState(1);
    }

    protected static GameObject Player => GameObject.Find("FirstPersonPlayer");

    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    protected static void Frames(int count, params KeyCode[] keys)
    {
        Engine.SetInput(keys);
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }
}
