// Plays the Unity player's part: registers the scenes, loads the title and runs frames with the
// input typed on standard input, one command a line, until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static List<GameObject> shown = new List<GameObject>();

    static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        PlayerLoop.RunFrame();
        Report();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Report();
        }
    }

    /// <summary>
    /// "click object method [number]" sends a UI button's click; "wait seconds" runs frames with no
    /// input; else items split by commas: Name=value holds an axis, a key is pressed in the first
    /// frame, Fire1 and Fire2 are held, and xN runs N frames.
    /// </summary>
    static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.axes.Clear();
        Input.buttons.Clear();
        int frames = 1;
        if (words.Length > 2 && words[0] == "click")
        {
            Scenes.Find(words[1])?.SendMessage(words[2], words.Length > 3 ? int.Parse(words[3]) : null);
            return;
        }
        if (words.Length == 2 && words[0] == "wait")
            frames = (int)MathF.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime);
        else
        {
            foreach (var item in line.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries))
            {
                var axis = item.Split('=');
                if (axis.Length == 2)
                    Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
                else if (item == "Fire1" || item == "Fire2")
                    Input.buttons.Add(item);
                else if (item[0] == 'x' && int.TryParse(item[1..], out int count))
                    frames = count;
                else if (Enum.TryParse(item, out KeyCode key))
                    Input.keysDown.Add(key);
                else
                    Console.WriteLine("unknown input: " + item);
            }
        }
        for (int frame = 0; frame < frames && !Application.quitRequested; frame++)
            PlayerLoop.RunFrame();
    }

    /// <summary>The scene and time, each body's position, and what appeared (+) or went (-).</summary>
    static void Report()
    {
        var active = Scenes.Loaded().Where(o => o.activeSelf).ToList();
        var parts = new List<string> { FormattableString.Invariant($"scene {SceneManager.GetActiveScene().buildIndex}, {Time.time:0.00} s") };
        parts.AddRange(active.Where(o => o.GetComponent<Rigidbody2D>()).Select(o => o.name + " " + (Vector2)o.transform.position));
        parts.AddRange(active.Except(shown).Select(o => "+" + o.name));
        parts.AddRange(shown.Except(active).Select(o => "-" + o.name));
        Console.WriteLine(string.Join(" | ", parts));
        shown = active;
    }
}
