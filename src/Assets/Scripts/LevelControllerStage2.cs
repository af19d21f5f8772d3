/*
 * Runs a Stage 2 level: on load it shows the scene name, sets meteor count and collision time from
 * the build index, and shows a top banner ad. ShowPattern launches the meteors, and
 * StartCoroutineInCanvas starts the HUD hint loop. Once playMode is true (this class never sets
 * it), Update counts down, failing at zero or completing when blinkedPlanets is empty. The buttons
 * change scene and destroy the banner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using GoogleMobileAds.Api;

public class LevelControllerStage2 : MonoBehaviour
{
    [SerializeField]
    private GameObject meteorPrefab;

    [SerializeField]
    public bool playMode = false;

    /// <summary>
    /// Nothing in this class adds to this list; an empty list during play mode completes the level.
    /// </summary>
    public List<GameObject> blinkedPlanets;

    public int meteorCollisionTime;
    public int numberOfMeteors;
    public float timeToPlay = 12f;
    public bool oneMeteorLeft;

    private AdRequest adRequest;
    private BannerView bannerAd;

    [SerializeField]
    private CanvasControllerStage2 canvasController;

    [SerializeField]
    private AdManager adManager;

    void Start()
    {
        canvasController.ShowInfo(SceneManager.GetActiveScene().name + "! ready?");

        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;

        SettingUpScene(currentSceneIndex);
        LoadAd();
    }

    void Update()
    {
        if (playMode)
        {
            timeToPlay -= Time.deltaTime;

            if (timeToPlay <= 0)
            {
                LevelFailed();
            }
            if (blinkedPlanets.Count == 0)
            {
                LevelCompleted();
            }
        }

        // Runs every frame regardless of playMode; the flag is never reset here, and zero meteors
        // does not set it.
        if (FindObjectsOfType<Meteor>().Length == 1)
        {
            oneMeteorLeft = true;
        } 
    }

    private void SettingUpScene(int currentSceneIndex)
    {

        // Build indices 21 to 40 each map to a pair, for example index 36 gives 3 meteors and a
        // collision time of 8; other indices keep the serialized values.
        switch (currentSceneIndex)
        {
            case 21:
                meteorCollisionTime = 3;
                numberOfMeteors = 1;
                break;

            case 22:
            case 23:
            case 25:
                meteorCollisionTime = 4;
                numberOfMeteors = 1;
                break;

            case 24:
                meteorCollisionTime = 5;
                numberOfMeteors = 2;
                break;

            case 26:
            case 27:
            case 29:
                meteorCollisionTime = 5;
                numberOfMeteors = 1;
                break;

            case 28:
            case 30:
            case 31:
                meteorCollisionTime = 6;
                numberOfMeteors = 2;
                break;

            case 32:
            case 35:
                meteorCollisionTime = 7;
                numberOfMeteors = 2;
                break;

            case 33:
                meteorCollisionTime = 7;
                numberOfMeteors = 1;
                break;

            case 34:
                meteorCollisionTime = 8;
                numberOfMeteors = 2;
                break;

            case 36:
                meteorCollisionTime = 8;
                numberOfMeteors = 3;
                break;

            case 37:
                meteorCollisionTime = 8;
                numberOfMeteors = 1;
                break;

            case 38:
            case 39:
                meteorCollisionTime = 9;
                numberOfMeteors = 2;
                break;

            case 40:
                meteorCollisionTime = 10;
                numberOfMeteors = 3;
                break;
        }
    }

    public void ShowPattern() 
    {
        canvasController.infoPanel.SetActive(false);
        playMode = false;

        for (int i = 0; i < numberOfMeteors; i++)
            {
                // Random.Range(0, 2) picks index 0 or 1, so each meteor starts 30 units below or
                // above the origin.
                float[] ySpawn = { -30f, 30f };
                // Float Random.Range includes both ends, so x lies anywhere from -18 to 18.
                GameObject meteorObject = Instantiate(meteorPrefab, new Vector2(Random.Range(-18f, 18f), ySpawn[Random.Range(0, ySpawn.Length)]), Quaternion.identity);
                // Every meteor gets the same downward speed of 60 and a random sideways speed
                // between -60 and 60.
                meteorObject.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-60f, 60f), -60f);
            }
    }

    public void StartCoroutineInCanvas()
    {
        StartCoroutine(canvasController.ShowInfoInPlayMode());
    }

    public void LevelFailed()
    {
        playMode = false;
        canvasController.infoPanel.SetActive(false);
        canvasController.levelFailedPanel.SetActive(true);
    }

    public void LevelCompleted()
    {
        playMode = false;
        canvasController.infoPanel.SetActive(false);
        canvasController.levelCompletedPanel.SetActive(true);
    }

    //Buttons
    public void RetryLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        // LoadScene takes effect at the end of the frame, so DestroyAd still runs and removes this
        // scene's banner before the next scene's Start creates a new one.
        DestroyAd();
    }

    public void NextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        DestroyAd();
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
        DestroyAd();
    }

    private void LoadAd()
    {
        adManager = FindObjectOfType<AdManager>();

        adRequest = new AdRequest.Builder().Build();
        bannerAd = new BannerView(adManager.bannerAdId, AdSize.SmartBanner, AdPosition.Top);
        bannerAd.LoadAd(adRequest);
    }

    private void DestroyAd()
    {
        bannerAd.Destroy();
    }
}
