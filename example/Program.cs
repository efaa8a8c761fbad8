using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: opens a scene (MenuScene, or the one named), runs frames with the keys typed as
/// "KEYS [FRAMES]" lines, and prints after each line what the screen would show and the sounds started.
/// </summary>
public static class Program
{
    static readonly string[] Keys = { "up", "down", "left", "right", "space", "return", "w", "s", "a", "d" };

    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.Load(args.Length > 0 ? args[0] : "MenuScene");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string[] keys = words[0] == "wait" ? new string[0] : words[0].Split('+');
            int frames = 1;
            if (words.Length > 2 || keys.Any(key => !Keys.Contains(key))
                || words.Length == 2 && (!int.TryParse(words[1], out frames) || frames < 1))
            {
                Console.WriteLine($"can't read \"{line}\": type KEYS [FRAMES], KEYS being wait or {string.Join(", ", Keys)} joined with +");
                continue;
            }
            for (int i = 0; i < frames && !Host.quit; i++) Host.Frame(keys);
            Print();
            if (Host.quit)
            {
                Console.WriteLine("quit");
                return;
            }
        }
    }

    static void Print()
    {
        GameObject view = GameObject.FindGameObjectWithTag("MainCamera");
        Console.WriteLine($"frame {Host.frame}  time {Host.frame * Time.deltaTime:0.00}  scene {Host.scene}"
            + (view == null ? "" : $"  camera ({view.transform.position.x:0.00}, {view.transform.position.y:0.00})"));
        foreach (string shown in Host.Screen()) Console.WriteLine("  " + shown);
        List<string> sounds = Host.TakeSounds(), heard = new List<string>();
        for (int i = 0, n; i < sounds.Count; i += n)
        {
            // A sound stopped only to start again is heard as started.
            if (i + 1 < sounds.Count && sounds[i] == "stop " + sounds[i + 1]) i++;
            for (n = 1; i + n < sounds.Count && sounds[i + n] == sounds[i]; n++) { }
            heard.Add(n > 1 ? $"{sounds[i]} x{n}" : sounds[i]);
        }
        if (heard.Count > 0) Console.WriteLine("  sounds: " + string.Join(", ", heard));
    }
}
