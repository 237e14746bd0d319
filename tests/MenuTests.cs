/*
 * Tests the menu buttons, whose methods are called by name through reflection, the AudioManager's
 * playing, stopping, unknown names and single instance, and the scripts that scroll the sky, turn
 * the light and remove explosions over a run of frames.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuButtonsLoadTheirScenesAndQuitEndsTheGame()
    {
        Load("MainMenu");
        foreach (var (button, scene) in new[] { ("PlayGame", "CityScene"), ("AboutScreen1", "InfoScene"), ("AboutScreen2", "InfoScene2"), ("MenuScreen", "MainMenu") })
        {
            // Each button is pressed from DeathScene, so the scene check cannot pass by staying
            // put, and DeathScene must hold a Menu object.
            Load("DeathScene");
            typeof(ToGame).GetMethod(button).Invoke(GameObject.Find("Menu").GetComponent<ToGame>(), null);
            string output = Output(() => Frames(2));
            Assert.Equal(scene, Engine.SceneName);
            Assert.DoesNotContain("Exception", output);
        }
        string quit = Output(() => GameObject.Find("Menu").GetComponent<ToGame>().QuitGame());
        // QuitGame prints exactly "Quit!" and sets the engine's quit flag.
        Assert.Equal("Quit!", quit.Trim());
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SoundsPlayByNameWithinTheirVarianceAndTheFirstManagerStays()
    {
        Load("MainMenu");
        AudioManager manager = AudioManager.instance;
        Load("CityScene");
        Assert.Same(manager, AudioManager.instance);
        Assert.True(manager != null);

        string played = Output(() => manager.Play("Splatter2"));
        string[] words = played.Trim().Split(' ');
        // The printed line reads as space-separated words: word 1 is the name, word 3 the volume
        // and word 5 the pitch.
        Assert.Equal("Splatter2", words[1]);
        // Volume must lie within 5% of 0.75 and pitch within 5% of 1, each widened by 0.005 for
        // the rounding of the printed numbers.
        Assert.InRange(float.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture), 0.75f * 0.95f - 0.005f, 0.75f * 1.05f + 0.005f);
        Assert.InRange(float.Parse(words[5], System.Globalization.CultureInfo.InvariantCulture), 0.95f - 0.005f, 1.05f + 0.005f);
        Assert.True(manager.sounds[1].source.isPlaying);
        manager.StopPlaying("Splatter2");
        Assert.False(manager.sounds[1].source.isPlaying);

        // An unknown name prints a message and plays nothing.
        Assert.Equal("Sound: Thunder not found!", Output(() => manager.Play("Thunder")).Trim());

        AudioManager second = new GameObject("AudioManager").AddComponent<AudioManager>();
        Frames(1);
        // A second AudioManager destroys itself within one frame, and the first stays the
        // instance.
        Assert.True(second == null);
        Assert.Same(manager, AudioManager.instance);
    }

    [Fact]
    public void SkyScrollsLightTurnsAndExplosionsRemoveThemselves()
    {
        LoadQuietCity();
        Material sky = GameObject.Find("SkyDome").GetComponent<SkyDomeScript>().material;
        Transform light = GameObject.Find("Directional Light").transform;
        Quaternion before = light.rotation;
        float offset = sky.GetTextureOffset("_MainTex").x;
        Transform explosion = Object.Instantiate(Spawner.Enemies[4].GetComponent<KamikazeScript>().exploion, Vector3.zero, Quaternion.identity);

        Frames(100);

        // Two frames have run (the load and the quiet frame); each adds 1/60 to the x offset,
        // which starts at -0.5.
        Assert.Equal(-0.5f + 2 / 60f, offset, 3);
        Assert.Equal(offset + 100 / 60f, sky.GetTextureOffset("_MainTex").x, 3);
        // After 100 frames the light's forward is its old forward turned by 1 degree about x.
        Near(Quaternion.Euler(1f, 0, 0) * (before * Vector3.forward), light.forward, 0.001f);
        Frames(490);
        // The explosion still exists after 590 frames and is gone by 605, so its lifetime falls in
        // that span.
        Assert.True(explosion != null);
        Frames(15);
        Assert.True(explosion == null);
    }
}
