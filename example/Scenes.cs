// The host's part that Unity's scene files would hold: each build index's name and objects, with the
// serialized fields set and the buttons wired as the scene would. Sprites and clips are blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Seconds each stepped frame advances; Open and Frame pass it to Engine.Frame, so 50 frames
    /// make one second.
    /// </summary>
    public const float Step = 0.02f;

    /// <summary>
    /// Index 0 is unlit and index 1 lit; every script gets this same array, so Lit can compare
    /// sprites by reference.
    /// </summary>
    private static readonly Sprite[] statusSprites = { new Sprite { name = "unlit" }, new Sprite { name = "lit" } };
    private static readonly AudioClip[] clips = { new AudioClip { name = "blink" } };

    // The scene's controllers, and its buttons by name: the object that shows each (if the code hides it) and what it calls
    public static MonoBehaviour level, canvas;
    public static Dictionary<string, (GameObject shownBy, Action press)> buttons;

    // Makes the AdManager once, as the main menu would, then loads the build index
    public static void Open(int buildIndex)
    {
        // Engine.Frame asks Scenes for the pending build index when it loads, so this is set
        // before any load.
        Engine.Scenes = Find;
        // Only the first Open makes an AdManager; a frame is stepped so it is in place before the
        // level loads.
        if (UnityEngine.Object.FindObjectOfType<AdManager>() == null)
        {
            new GameObject("AdManager").AddComponent<AdManager>();
            Engine.Frame(Step);
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene(buildIndex);
        // Frame covers the frame in which the load happens and, with it, the new scene's first
        // frame.
        Frame();
    }

    // One frame, and the new scene's first frame if it loaded in it
    public static void Frame()
    {
        // Level changes only when a scene's build runs at the end of Engine.Frame, after that
        // frame's Start and Update calls, so a second frame starts the new objects. Reloading a
        // level also counts, since Level makes a new controller.
        MonoBehaviour before = level;
        Engine.Frame(Step);
        if (level != before)
        {
            Engine.Frame(Step);
        }
    }

    /// <summary>
    /// 1–20 give Stage1, 21–40 Stage2, 41–60 Stage3 and 61 Stage5; 25 gives Level 25 built by
    /// Stage2. Any other index, 0 included, is the main menu, which builds nothing and only clears
    /// level.
    /// </summary>
    public static (string name, Action build) Find(int buildIndex)
    {
        if (buildIndex >= 1 && buildIndex <= 20)
        {
            return ("Level " + buildIndex, Stage1);
        }
        if (buildIndex >= 21 && buildIndex <= 40)
        {
            return ("Level " + buildIndex, Stage2);
        }
        if (buildIndex >= 41 && buildIndex <= 60)
        {
            return ("Level " + buildIndex, Stage3);
        }
        if (buildIndex == 61)
        {
            return ("Falling Bulbs", Stage5);
        }
        return ("Main Menu", () => level = null);
    }

    private static void Stage1()
    {
        LevelControllerStage1 controller = Level<LevelControllerStage1, CanvasControllerStage1>();
        Bulb_Ceiling ceilingBulb = Lamp("CeilingBulb", "Untagged", 0f, 30f).AddComponent<Bulb_Ceiling>();
        Set(ceilingBulb, "statusSprites", statusSprites);
        Set(controller, "ceilingBulb", ceilingBulb);
        // Five bulbs tagged Bulb in a row: x is i·10 − 30, so i = 1 gives −20 and i = 5 gives 20.
        for (int i = 1; i <= 5; i++)
        {
            Bulb<Bulb_Standard>(Lamp("Bulb" + i, "Bulb", i * 10f - 30f, 0f));
        }
        Buttons(controller.WrapperShowPattern, controller.RetryLevel, controller.NextLevel, controller.MainMenu);
    }

    private static void Stage2()
    {
        LevelControllerStage2 controller = Level<LevelControllerStage2, CanvasControllerStage2>();
        for (int i = 1; i <= 5; i++)
        {
            // Same x as the bulbs; y alternates 10, 0, 10, 0, 10, since i % 2 is 1 for odd i.
            GameObject planet = Lamp("Planet" + i, "Planet", i * 10f - 30f, i % 2 * 10f);
            Set(planet.AddComponent<Planet>(), "statusSprites", statusSprites);
            planet.AddComponent<Floating>();
            planet.AddComponent<Collider2D>();
        }
        foreach (string edge in new[] { "TopEdge", "BottomEdge", "LeftEdge", "RightEdge" })
        {
            new GameObject(edge).AddComponent<Collider2D>();
        }
        // Prefab keeps the meteor out of the scene's objects, so it never starts or updates
        // itself; the controller reaches it through meteorPrefab.
        GameObject meteor = Engine.Prefab("Meteor");
        meteor.AddComponent<Meteor>();
        meteor.AddComponent<Rigidbody2D>();
        Set(controller, "meteorPrefab", meteor);
        Buttons(controller.ShowPattern, controller.RetryLevel, controller.NextLevel, controller.MainMenu);
    }

    private static void Stage3()
    {
        LevelControllerStage3 controller = Level<LevelControllerStage3, CanvasControllerStage3>();
        for (int i = 1; i <= 5; i++)
        {
            GameObject bulb = Lamp("Bulb" + i, "Bulb", 0f, 0f);
            Bulb<Bulb_Hanging>(bulb);
            bulb.AddComponent<Rigidbody2D>();
        }
        Buttons(controller.WrapperShowPattern, controller.RetryLevel, controller.NextLevel, controller.MainMenu);
    }

    private static void Stage5()
    {
        LevelControllerStage5 controller = Level<LevelControllerStage5, CanvasControllerStage5>();
        GameObject fallingBulb = Engine.Prefab("FallingBulb");
        fallingBulb.AddComponent<SpriteRenderer>().sprite = statusSprites[1];
        Set(fallingBulb.AddComponent<Bulb_Falling>(), "statusSprites", statusSprites);
        fallingBulb.AddComponent<Collider2D>();
        Set(controller, "fallingBulbPrefab", fallingBulb);
        GameObject ground = new GameObject("Ground");
        ground.tag = "Loose Collider";
        ground.AddComponent<Collider2D>();
        // This scene has only a retry button; what shows it is the canvas's retryButton field,
        // which Level has filled.
        GameObject retryButton = ((CanvasControllerStage5)canvas).retryButton;
        buttons = new Dictionary<string, (GameObject, Action)> { ["retry"] = (retryButton, controller.RetryLevel) };
    }

    // The level controller and its canvas, each the other's partner; the canvas's texts and objects made for it
    private static TLevel Level<TLevel, TCanvas>() where TLevel : MonoBehaviour, new() where TCanvas : MonoBehaviour, new()
    {
        TLevel controller = new GameObject("LevelController").AddComponent<TLevel>();
        TCanvas canvasController = new GameObject("Canvas").AddComponent<TCanvas>();
        // Each public field of the canvas gets a fresh value: a TextMeshProUGUI for text fields,
        // otherwise a new GameObject named after the field, such as playButton.
        foreach (FieldInfo field in typeof(TCanvas).GetFields())
        {
            field.SetValue(canvasController, field.FieldType == typeof(TextMeshProUGUI) ? new TextMeshProUGUI() : new GameObject(field.Name));
        }
        Set(canvasController, "levelController", controller);
        Set(controller, "canvasController", canvasController);
        // Buttons and Stage5 read canvas after this, and Frame compares level to spot a newly
        // built scene.
        level = controller;
        canvas = canvasController;
        return controller;
    }

    private static GameObject Lamp(string name, string tag, float x, float y)
    {
        GameObject lamp = new GameObject(name);
        lamp.tag = tag;
        lamp.transform.position = new Vector3(x, y, 0f);
        // Each lamp starts unlit, so Lit is false until a script swaps the sprite.
        lamp.AddComponent<SpriteRenderer>().sprite = statusSprites[0];
        return lamp;
    }

    private static void Bulb<T>(GameObject bulb) where T : MonoBehaviour, new()
    {
        bulb.AddComponent<AudioSource>();
        T script = bulb.AddComponent<T>();
        Set(script, "statusSprites", statusSprites);
        Set(script, "clips", clips);
    }

    private static void Buttons(Action play, Action retry, Action next, Action mainMenu)
    {
        // Only play has an object that shows it; the other entries carry null.
        GameObject playButton = (GameObject)Get(canvas, "playButton");
        buttons = new Dictionary<string, (GameObject, Action)>
        {
            ["play"] = (playButton, play),
            ["retry"] = (null, retry),
            ["next"] = (null, next),
            ["menu"] = (null, mainMenu),
        };
    }

    // Whether the object shows its lit sprite
    public static bool Lit(GameObject item)
    {
        return item.GetComponent<SpriteRenderer>().sprite == statusSprites[1];
    }

    // A serialized field, private too, as the scene sets it and the inspector shows it
    public static object Get(object target, string field)
    {
        // GetField looks on the runtime type: a private field declared on a base class is not
        // found, and a missing field throws NullReferenceException here.
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
