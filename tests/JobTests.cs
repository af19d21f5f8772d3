// One test a job of ../shared/JOBS.md, played through the example's scenes as the host plays them.
using System.Linq;
using GoogleMobileAds.Api;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// The tests share the static state of Scenes and Engine, which is why the assembly turns off
    /// parallel runs. xUnit builds a new instance for each test, so Random is reseeded with 7
    /// before each one.
    /// </summary>
    public JobTests()
    {
        Random.InitState(7);
    }

    internal static void Wait(float seconds)
    {
        for (float waited = 0f; waited < seconds; waited += Scenes.Step)
        {
            Scenes.Frame();
        }
    }

    /// <summary>
    /// One frame after the message lets the click take effect before the test checks it.
    /// </summary>
    internal static void Click(GameObject item)
    {
        item.SendMessage("OnMouseDown");
        Scenes.Frame();
    }

    internal static void Hit(Meteor meteor, GameObject other)
    {
        meteor.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
        Scenes.Frame();
    }

    /// <summary>
    /// Shown and Text read a canvas field by name. Shown expects a GameObject and Text a
    /// TextMeshProUGUI.
    /// </summary>
    internal static bool Shown(string canvasField)
    {
        return ((GameObject)Scenes.Get(Scenes.canvas, canvasField)).activeSelf;
    }

    internal static string Text(string canvasField)
    {
        return ((TextMeshProUGUI)Scenes.Get(Scenes.canvas, canvasField)).text;
    }

    // Presses Play and runs frames until play mode, counting the blinks each bulb shows
    internal static int[] PlayPattern(GameObject[] bulbs)
    {
        int[] blinks = new int[bulbs.Length];
        bool[] wasLit = new bool[bulbs.Length];
        Scenes.buttons["play"].press();
        // Lamps are checked before each frame until playMode turns true, and one more frame runs
        // after that.
        while (!(bool)Scenes.Get(Scenes.level, "playMode"))
        {
            for (int i = 0; i < bulbs.Length; i++)
            {
                // A blink counts on a rising edge, when a bulb is lit now but was not at the last
                // check. A bulb lit in frames 3 to 5 and again in 9 to 10 counts 2.
                blinks[i] += Scenes.Lit(bulbs[i]) && !wasLit[i] ? 1 : 0;
                wasLit[i] = Scenes.Lit(bulbs[i]);
            }
            Scenes.Frame();
        }
        Scenes.Frame();
        return blinks;
    }

    [Fact]
    public void Stage1IsCompletedByRepeatingThePatternAndFailedByAnExtraClick()
    {
        // Level 3 is in stage 1. The seen pattern must match each bulb's numberOfBlinks, the first
        // bulb blinks 1 to 3 times and the time limit shows 9.
        Scenes.Open(3);
        Assert.Equal("Level 3! ready?", Text("infoText"));
        GameObject[] bulbs = GameObject.FindGameObjectsWithTag("Bulb");
        int[] blinks = PlayPattern(bulbs);
        Assert.Equal(blinks, bulbs.Select(b => b.GetComponent<Bulb_Standard>().numberOfBlinks));
        Assert.InRange(blinks[0], 1, 3);
        Assert.All(blinks, n => Assert.InRange(n, 0, 3));
        Assert.Equal("repeat it!", Text("infoText"));
        Assert.Equal("9", Text("timingText"));
        Wait(2.1f);
        Assert.Equal("(ignore the order)", Text("infoText"));

        // Clicking each bulb as often as it blinked completes the level in any order and lights
        // the ceiling bulb.
        for (int i = 0; i < bulbs.Length; i++)
        {
            for (int n = 0; n < blinks[i]; n++)
            {
                Click(bulbs[i]);
            }
        }
        Scenes.Frame();
        Assert.True(Shown("levelCompletedPanel"));
        Assert.False(Shown("levelFailedPanel"));
        Assert.True(Scenes.Lit(Object.FindObjectOfType<Bulb_Ceiling>().gameObject));

        Scenes.buttons["retry"].press();
        Scenes.Frame();
        // Retry reloads the scene, so the bulbs are looked up again and a new pattern is played.
        bulbs = GameObject.FindGameObjectsWithTag("Bulb");
        blinks = PlayPattern(bulbs);
        // Using n <= blinks[0] sends one click more than the first bulb's count, with no frame in
        // between, and that extra click shows the failed panel.
        for (int n = 0; n <= blinks[0]; n++)
        {
            bulbs[0].SendMessage("OnMouseDown");
        }
        Scenes.Frame();
        Assert.True(Shown("levelFailedPanel"));
        Assert.False(Shown("levelCompletedPanel"));
    }

    [Fact]
    public void Stage2IsCompletedByClickingThePlanetsTheMeteorsLit()
    {
        Scenes.Open(24);
        Scenes.buttons["play"].press();
        Scenes.Frame();
        Meteor[] meteors = Object.FindObjectsOfType<Meteor>();
        Assert.Equal(2, meteors.Length);
        GameObject[] planets = GameObject.FindGameObjectsWithTag("Planet");
        // The edge is the last Collider2D among active objects, so this depends on the order in
        // which the scene builds its objects.
        GameObject edge = Object.FindObjectsOfType<Collider2D>().Last().gameObject;
        LevelControllerStage2 level = (LevelControllerStage2)Scenes.level;

        // The first meteor makes five contacts: planet 0 twice and planet 1 once. After that,
        // planet 0 is lit, one meteor remains and play mode has not begun.
        foreach (GameObject other in new[] { planets[0], edge, planets[1], planets[0], edge })
        {
            Hit(meteors[0], other);
        }
        Assert.True(Scenes.Lit(planets[0]));
        Assert.False(level.playMode);
        Assert.Single(Object.FindObjectsOfType<Meteor>());
        // After the second meteor's five contacts, which include planet 2 once, no meteor is left
        // and play mode starts with a 12 second limit.
        foreach (GameObject other in new[] { edge, planets[2], edge, edge, edge })
        {
            Hit(meteors[1], other);
        }
        Assert.True(level.playMode);
        Assert.Empty(Object.FindObjectsOfType<Meteor>());
        Assert.Equal("light up the planets!", Text("infoText"));
        Assert.Equal("12", Text("timingText"));

        // One click each on planets 0, 1 and 2 does not complete the level. A second click on
        // planet 0 does, so the clicks are 2, 1 and 1, like the hits.
        foreach (GameObject planet in new[] { planets[0], planets[1], planets[2] })
        {
            Click(planet);
        }
        Assert.False(Shown("levelCompletedPanel"));
        Click(planets[0]);
        Assert.True(Shown("levelCompletedPanel"));

        Scenes.buttons["retry"].press();
        Scenes.Frame();
        Scenes.buttons["play"].press();
        Scenes.Frame();
        planets = GameObject.FindGameObjectsWithTag("Planet");
        // After a retry, every meteor hits planet 1 five times. Clicking planet 4, which no meteor
        // touched, then fails the level.
        foreach (Meteor meteor in Object.FindObjectsOfType<Meteor>())
        {
            for (int n = 0; n < 5; n++)
            {
                Hit(meteor, planets[1]);
            }
        }
        Click(planets[4]);
        Assert.True(Shown("levelFailedPanel"));
    }

    [Fact]
    public void Stage3PlacesEachHangingBulbByItsCaseAndPlaysTheMemoryGame()
    {
        // In level 42, stage 3, each hanging bulb stands in one of seven columns, with a tilt set
        // by its distance from the centre.
        Scenes.Open(42);
        GameObject[] bulbs = GameObject.FindGameObjectsWithTag("Bulb");
        foreach (GameObject bulb in bulbs)
        {
            Vector3 position = bulb.transform.position;
            // The value of |x| / 5 picks the tilt: x of 0 gives 18, ±5 gives 14, ±10 gives 9 and
            // ±15 gives 5. So a bulb at x -10 must have a z of -9 or 9.
            int turn = new[] { 18, 14, 9, 5 }[(int)System.Math.Abs(position.x) / 5];
            Assert.Contains(position.x, new[] { 0f, -5f, 5f, -10f, 10f, -15f, 15f });
            Assert.Contains(bulb.transform.eulerAngles.z, new float[] { -turn, turn });
            Assert.InRange(position.y, 45f, 80f);
            Assert.InRange(bulb.GetComponent<Rigidbody2D>().gravityScale, 0.1f, 2.5f);
        }

        int[] blinks = PlayPattern(bulbs);
        Assert.InRange(blinks[0], 1, 2);
        Assert.Equal("15", Text("timingText"));
        for (int i = 0; i < bulbs.Length; i++)
        {
            for (int n = 0; n < blinks[i]; n++)
            {
                Click(bulbs[i]);
            }
        }
        Assert.True(Shown("levelCompletedPanel"));
    }

    [Fact]
    public void Stage5ScoresSavedBulbsAndIsLostByALitOneUntilRetry()
    {
        // In level 61, stage 5, the first falling bulb is at y 50 after 1.1 seconds, with x within
        // 20 of the centre.
        Scenes.Open(61);
        Wait(1.1f);
        Bulb_Falling first = Object.FindObjectOfType<Bulb_Falling>();
        Assert.Equal(50f, first.transform.position.y);
        Assert.InRange(first.transform.position.x, -20f, 20f);
        // A lit bulb is clicked to put it out, so it lands unlit. The Loose Collider trigger then
        // scores 15 and leaves the hint empty.
        if (Scenes.Lit(first.gameObject))
        {
            Click(first.gameObject);
        }
        Assert.False(Scenes.Lit(first.gameObject));
        GameObject ground = GameObject.FindGameObjectsWithTag("Loose Collider")[0];
        first.gameObject.SendMessage("OnTriggerEnter2D", ground.GetComponent<Collider2D>());
        Assert.Equal("15", Text("scoreText"));
        Assert.Equal("", Text("infoText"));

        Wait(1f);
        // Last picks the newest falling bulb. One or two clicks leave it lit, and a lit landing
        // shows "Try again!", shows the retry button and sets the time scale to 0.01.
        Bulb_Falling second = Object.FindObjectsOfType<Bulb_Falling>().Last();
        Click(second.gameObject);
        if (!Scenes.Lit(second.gameObject))
        {
            Click(second.gameObject);
        }
        second.gameObject.SendMessage("OnTriggerEnter2D", ground.GetComponent<Collider2D>());
        Assert.Equal("Try again!", Text("infoText"));
        Assert.True(Shown("retryButton"));
        Assert.Equal(0.01f, Time.timeScale);

        // The reload restores a time scale of 1 and a physics step of 0.02, and clears the score
        // and the falling bulbs.
        Scenes.buttons["retry"].press();
        Scenes.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Assert.Equal("", Text("scoreText"));
        Assert.Empty(Object.FindObjectsOfType<Bulb_Falling>());
    }

    [Fact]
    public void LevelButtonsLoadTheirSceneAndDestroyTheBanner()
    {
        // Each button's load waits for the end of the frame. Next goes from 5 to 6, retry reloads
        // 6 and menu goes to 0, and each time the banner of the scene that was left is destroyed.
        // The banner is fetched again after each load.
        Scenes.Open(5);
        BannerView banner = (BannerView)Scenes.Get(Scenes.level, "bannerAd");
        Scenes.buttons["next"].press();
        Scenes.Frame();
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        Assert.True(banner.Destroyed);

        banner = (BannerView)Scenes.Get(Scenes.level, "bannerAd");
        Scenes.buttons["retry"].press();
        Scenes.Frame();
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Level 6! ready?", Text("infoText"));
        Assert.True(banner.Destroyed);

        banner = (BannerView)Scenes.Get(Scenes.level, "bannerAd");
        Scenes.buttons["menu"].press();
        Scenes.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(banner.Destroyed);
        Assert.Single(Object.FindObjectsOfType<AdManager>());
    }

    [Fact]
    public void EveryLevelLoadsATopSmartBannerWithTheKeptAdManagersId()
    {
        // Scene 1 is opened first to get the kept AdManager. Each later level loads a top smart
        // banner with that manager's id, and the same manager survives every load.
        Scenes.Open(1);
        AdManager adManager = Object.FindObjectOfType<AdManager>();
        foreach (int buildIndex in new[] { 1, 21, 41 })
        {
            Scenes.Open(buildIndex);
            BannerView banner = (BannerView)Scenes.Get(Scenes.level, "bannerAd");
            Assert.True(banner.Loaded);
            Assert.Equal(adManager.bannerAdId, banner.AdUnitId);
            Assert.Same(AdSize.SmartBanner, banner.Size);
            Assert.Equal(AdPosition.Top, banner.Position);
            Assert.Same(adManager, Object.FindObjectOfType<AdManager>());
        }
    }

    [Fact]
    public void FloatingTurnsAboutYAndBobs()
    {
        // The y angle grows by degreesPerSecond times the scaled time waited. The height is 10 +
        // sin(fixedTime × π × frequency) × amplitude, so with a frequency of 1 and an amplitude of
        // 0.5, a fixedTime of 0.5 gives 10.5.
        Scenes.Open(21);
        Floating floating = Object.FindObjectOfType<Floating>();
        float turned = floating.transform.eulerAngles.y;
        float start = Time.fixedTime;
        Wait(1f);
        Assert.Equal(floating.degreesPerSecond * (Time.fixedTime - start), floating.transform.eulerAngles.y - turned, 3);
        float bob = Mathf.Sin(Time.fixedTime * Mathf.PI * floating.frequency) * floating.amplitude;
        Assert.Equal(10f + bob, floating.transform.position.y, 3);
    }
}
