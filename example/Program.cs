// The start: `dotnet run --project example -- N` loads build index N, then reads typed commands (see README)
// and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unlike Unity's Vector2, this one has no arithmetic operators and no magnitude.
/// </summary>
public static class Program
{
    // Whether each object with a sprite was last seen lit
    private static Dictionary<GameObject, bool> seenLit = new Dictionary<GameObject, bool>();

    public static int Main(string[] args)
    {
        // Only one argument is accepted, an integer from 0 to 61. "62", "-1", "x" or two arguments
        // print the usage and exit with code 1.
        if (args.Length != 1 || !int.TryParse(args[0], out int buildIndex) || buildIndex < 0 || buildIndex > 61)
        {
            Console.WriteLine("usage: dotnet run --project example -- N   (N a build index, 0 to 61)");
            return 1;
        }
        Scenes.Open(buildIndex);
        // Watch runs before the first print so that each lamp's starting state is recorded. A lamp
        // that is already lit at load is never announced as lighting up.
        Watch();
        Print();

        string line;
        // Reading stops when build index 0, the main menu, is active, or when input ends. The
        // scene is checked first, so no line is read after the menu loads.
        while (SceneManager.GetActiveScene().buildIndex != 0 && (line = Console.ReadLine()) != null)
        {
            // Runs of spaces give no empty words, so a blank line is neither echoed nor run.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                Console.WriteLine("> " + line.Trim());
                Run(words);
                Print();
            }
        }
        return 0;
    }

    private static void Run(string[] words)
    {
        // Frames of Scenes.Step seconds run until their sum reaches the time asked for. Watch runs
        // after each frame, so a lamp that lights during the wait is reported with its time.
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
        {
            for (float waited = 0f; waited < seconds; waited += Scenes.Step)
            {
                Scenes.Frame();
                Watch();
            }
            return;
        }
        // A one-word command is a button name. A button with no shownBy object can always be
        // pressed, and a hidden one is refused without running a frame.
        if (words.Length == 1 && Scenes.buttons.TryGetValue(words[0], out (GameObject shownBy, Action press) button))
        {
            if (button.shownBy != null && !button.shownBy.activeSelf)
            {
                Console.WriteLine("the " + words[0] + " button isn't shown");
                return;
            }
            button.press();
        }
        else if (words[0] == "click" && words.Length == 2 && Named(words[1]) != null)
        {
            Named(words[1]).SendMessage("OnMouseDown");
        }
        else if (words[0] == "hit" && words.Length == 3 && Named(words[1]) != null && Named(words[2])?.GetComponent<Collider2D>() != null)
        {
            GameObject other = Named(words[2]);
            // The kind of the first object picks the message. A Meteor gets a collision that
            // carries the other object; anything else gets a trigger with the other object's
            // Collider2D, which the condition requires.
            if (Named(words[1]).GetComponent<Meteor>() != null)
            {
                Named(words[1]).SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
            }
            else
            {
                Named(words[1]).SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
            }
        }
        else
        {
            Console.WriteLine("unknown command or name: " + string.Join(" ", words));
            return;
        }
        // One frame follows each press, click or hit, so queued destroys and scene loads, which
        // apply at the end of a frame, show in the next print.
        Scenes.Frame();
        Watch();
    }

    // The oldest object of that name still in the scene
    private static GameObject Named(string name)
    {
        // Only components of active objects are searched, so an inactive object, or one with no
        // component, is not found and null comes back.
        return UnityEngine.Object.FindObjectsOfType<Component>().Select(c => c.gameObject).FirstOrDefault(o => o.name == name);
    }

    // Tells each object that has lit up since the last frame
    private static void Watch()
    {
        foreach (SpriteRenderer lamp in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
        {
            // An object seen for the first time is only recorded. It is announced only when it
            // changes from unlit to lit.
            if (seenLit.TryGetValue(lamp.gameObject, out bool wasLit) && !wasLit && Scenes.Lit(lamp.gameObject))
            {
                Console.WriteLine($"  {Time.timeSinceLevelLoad:0.00}s: {lamp.gameObject.name} lights up");
            }
            seenLit[lamp.gameObject] = Scenes.Lit(lamp.gameObject);
        }
    }

    private static void Print()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine($"[{scene.buildIndex}] {scene.name} (time x{Time.timeScale}, physics step {Time.fixedDeltaTime}s)");
        if (scene.buildIndex == 0)
        {
            Console.WriteLine("The main menu's script is not in this code: the example ends here.");
            return;
        }
        List<string> shown = new List<string>();
        // Each public field of the canvas becomes one entry. A TextMeshProUGUI shows its text, and
        // every other field is read as a GameObject and shows whether it is active.
        foreach (FieldInfo field in Scenes.canvas.GetType().GetFields())
        {
            object value = field.GetValue(Scenes.canvas);
            shown.Add(value is TextMeshProUGUI text ? $"{field.Name} \"{text.text}\"" : $"{field.Name} {(((GameObject)value).activeSelf ? "shown" : "hidden")}");
        }
        Console.WriteLine("  " + string.Join(" | ", shown));
        // Distinct is needed because an object is met once for each of its components. Only
        // objects with a SpriteRenderer or a Rigidbody2D are listed.
        foreach (GameObject item in UnityEngine.Object.FindObjectsOfType<Component>().Select(c => c.gameObject).Distinct())
        {
            bool lamp = item.GetComponent<SpriteRenderer>() != null;
            if (lamp || item.GetComponent<Rigidbody2D>() != null)
            {
                Vector3 position = item.transform.position;
                string state = !lamp ? "" : Scenes.Lit(item) ? " lit" : " unlit";
                // The 0.# format keeps at most one decimal, so 12.34 prints as 12.3 and 5.0 prints
                // as 5.
                Console.WriteLine($"  {item.name}{state} at ({position.x:0.#}, {position.y:0.#}) z {item.transform.eulerAngles.z:0.#}");
            }
        }
        // The banner line appears only when the level controller has a private bannerAd field.
        if (Scenes.level.GetType().GetField("bannerAd", BindingFlags.Instance | BindingFlags.NonPublic) != null)
        {
            BannerView banner = (BannerView)Scenes.Get(Scenes.level, "bannerAd");
            Console.WriteLine("  banner: " + (banner.Destroyed ? "destroyed" : "loaded " + banner.AdUnitId));
        }
    }
}
