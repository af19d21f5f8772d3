/*
 * Runs a Stage 1 level: on load it gathers every object tagged Bulb, sets the blink limit from the
 * build index and shows a top banner ad. WrapperShowPattern blinks a random pattern, adding each
 * blink to the bulb's numberOfBlinks and to totalBlinks, then starts play mode. Bulb_Standard
 * clicks count these back down. Update ends the level when totalBlinks hits zero or time runs out,
 * and the buttons change scene and destroy the banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class LevelControllerStage1 : MonoBehaviour
{
    [SerializeField]
    public bool playMode = false;
    [SerializeField]
    private Bulb_Ceiling ceilingBulb;

    private List<GameObject> allBulbs;

    public int totalBlinks;
    public int maxLevelLoop;

    [SerializeField]
    private float waitBetweenBlinkings = 0.5f;
    public float timeToPlay = 9f;

    private AdRequest adRequest;
    private BannerView bannerAd;

    [SerializeField]
    private CanvasControllerStage1 canvasController;

    [SerializeField]
    private AdManager adManager;

    void Start()
    {
        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;

        allBulbs = new List<GameObject>(GameObject.FindGameObjectsWithTag("Bulb"));
        canvasController.ShowInfo(SceneManager.GetActiveScene().name + "! ready?");

        SettingUpScene(currentSceneIndex);
        LoadAd();
    }

    void Update()
    {
        if (playMode)
        {
            // The timer only runs once ShowPattern sets playMode, so timeToPlay is spent on
            // clicking, not on watching the pattern.
            timeToPlay -= Time.deltaTime;

            // ShowPattern leaves totalBlinks at one or more, so this fires only after clicks; both
            // outcomes set playMode false, which stops further checks.
            if (totalBlinks == 0)
            {
                LevelCompleted();
            }
            if (timeToPlay <= 0)
            {
                LevelFailed();
            }
        }
    }

    private void SettingUpScene(int currentSceneIndex)
    {

        // Build indices 1 to 20 map to a loop limit of 1, 2 or 3; any other index keeps the
        // serialized value.
        switch (currentSceneIndex)
        {
            case 1:
            case 4:
            case 6:
            case 9:
            case 12:
            case 15:
            case 18:
                maxLevelLoop = 1;
                break;

            case 2:
            case 5:
            case 7:
            case 10:
            case 13:
            case 16:
            case 19:
                maxLevelLoop = 2;
                break;

            case 3:
            case 8:
            case 11:
            case 14:
            case 17:
            case 20:
                maxLevelLoop = 3;
                break;
        }
    }

    public void WrapperShowPattern()
    {
        StartCoroutine(ShowPattern());
    }

    public IEnumerator ShowPattern () 
    {
        canvasController.infoPanel.SetActive(false);
        playMode = false;

        Bulb_Standard firstBulb = allBulbs[0].GetComponent<Bulb_Standard>();
        // Random.Range with int arguments excludes the upper bound, so with maxLevelLoop 3 this
        // yields 1, 2 or 3.
        int firstLoop = Random.Range(1, maxLevelLoop + 1);
        
        for (int i = 0; i < firstLoop; i++)
            {
                StartCoroutine(firstBulb.BlinkingLight());
                firstBulb.numberOfBlinks ++;
                totalBlinks ++;

                // Removing the first bulb keeps the loop below from blinking it again; later
                // passes find nothing to remove.
                allBulbs.Remove(firstBulb.gameObject);
                
                // With the defaults, a blink lasts 0.2 s and the next starts 0.5 s later, so
                // blinks do not overlap.
                yield return new WaitForSeconds(waitBetweenBlinkings);
            }

        foreach (GameObject item in allBulbs)
        {
            Bulb_Standard bulb = item.GetComponent<Bulb_Standard>();

            // Two of the three values 0, 1, 2 pass, so each remaining bulb joins the pattern with
            // a two-in-three chance.
            if (Random.Range(0,3) != 0)
            {
                int loop = Random.Range(1, maxLevelLoop + 1);

                for (int i = 0; i < loop; i++)
                {
                    StartCoroutine(bulb.BlinkingLight());
                    bulb.numberOfBlinks ++;
                    totalBlinks ++;

                    yield return new WaitForSeconds(waitBetweenBlinkings);
                }
            }
        }

        playMode = true;
        canvasController.infoPanel.SetActive(true);
        canvasController.playButton.SetActive(false);
        canvasController.timingFrame.SetActive(true);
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
        ceilingBulb.isOn = true;
        canvasController.infoPanel.SetActive(false);
        canvasController.levelCompletedPanel.SetActive(true);
    }

    //Buttons
    public void RetryLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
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
