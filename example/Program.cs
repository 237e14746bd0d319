/*
 * Runs the game from a text script. It first registers the scenes, seeds Random with 1 and loads
 * the scene named by the first argument, or MainMenu if there is none. Each input line is then
 * parsed in full before anything is applied. For a readable line, its ToGame clicks run on the
 * Menu object, its keys and mouse movement become the input, its frames run and Screen's summary
 * is printed. Reading stops at end of input or once a frame has requested quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: loads a scene, reads an input script from standard input, one line a step
/// ("frames token..."), runs the frames and prints what the screen shows after each line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // This must come before LoadScene, because a name with no registered builder is only
        // logged and nothing is built.
        Scenes.Register();
        UnityEngine.Random.InitState(1);
        Engine.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "" || line.TrimStart().StartsWith("#"))
            {
                continue;
            }
            string[] tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var keys = new List<KeyCode>();
            var clicks = new List<string>();
            float mouseX = 0, mouseY = 0;
            // The first token is the frame count. A count of 0 is allowed: the line's clicks and
            // input are applied, no frame runs, and the screen is still printed.
            bool read = int.TryParse(tokens[0], out int frames) && frames >= 0;
            foreach (string token in tokens.Skip(1))
            {
                string[] pair = token.Split('=', 2);
                if (pair.Length == 2 && pair[0] == "MouseX" && float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
                {
                    mouseX = x;
                }
                else if (pair.Length == 2 && pair[0] == "MouseY" && float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                {
                    mouseY = y;
                }
                else if (pair.Length == 2 && pair[0] == "click" && typeof(ToGame).GetMethod(pair[1]) != null)
                {
                    clicks.Add(pair[1]);
                }
                else if (Enum.GetNames(typeof(KeyCode)).Contains(token))
                {
                    keys.Add(Enum.Parse<KeyCode>(token));
                }
                else
                {
                    // One unreadable token discards the whole line, so no click, key or frame from
                    // it is applied.
                    read = false;
                }
            }
            if (!read)
            {
                Console.WriteLine("Can't read the line, skipped: " + line);
                continue;
            }
            // A scene loaded through SceneManager here arrives only at the end of the next frame,
            // so with 0 frames it waits for a later line.
            foreach (string button in clicks)
            {
                ToGame menu = GameObject.Find("Menu")?.GetComponent<ToGame>();
                if (menu == null)
                {
                    Console.WriteLine("No menu button in " + Engine.SceneName + ": " + button);
                    continue;
                }
                typeof(ToGame).GetMethod(button).Invoke(menu, null);
            }
            // This input replaces the previous line's: keys not listed are released and the mouse
            // falls back to 0.
            Engine.SetInput(keys, mouseX, mouseY);
            for (int i = 0; i < frames && !Engine.QuitRequested; i++)
            {
                Engine.Frame();
            }
            Console.WriteLine(Screen());
        }
    }

    // What the screen shows: the scene, the time, the player's position and the HUD.
    static string Screen()
    {
        string shown = $"[{Engine.SceneName}] t={Time.time.ToString("0.00", CultureInfo.InvariantCulture)}";
        GameObject player = GameObject.Find("FirstPersonPlayer");
        if (player != null)
        {
            shown += " pos=" + player.transform.position;
        }
        foreach (string name in new[] { "HealthText", "AmmoText" })
        {
            Text text = GameObject.Find(name)?.GetComponent<Text>();
            if (text != null)
            {
                shown += " | " + text.text;
            }
        }
        TextScript texts = GameObject.Find("TextScript")?.GetComponent<TextScript>();
        if (texts != null)
        {
            shown += $" | health {texts.playerHealthText.text} ammo {texts.playerAmmoText.text} wave {texts.waveText.text}";
        }
        // Find skips inactive objects, so HURT shows only while HurtPanel is active.
        if (GameObject.Find("HurtPanel") != null)
        {
            shown += " | HURT";
        }
        return shown;
    }
}
