/*
 * Runs a Stage 3 level with hanging bulbs: on load it gathers every object tagged Bulb, sets the
 * blink limit from the build index and shows a top banner ad. It also scatters the bulbs with a
 * random offset, tilt and gravity. WrapperShowPattern plays a random blink pattern through
 * Bulb_Hanging.BlinkingLight, counting each blink in numberOfBlinks and totalBlinks, then starts
 * play mode. Update completes the level when totalBlinks is back at zero, or fails it when the
 * timer runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class LevelControllerStage3 : MonoBehaviour
{
    [SerializeField]
    public bool playMode = false;

    private List<GameObject> allBulbs;

    public int totalBlinks;
    public int maxLevelLoop;

    [SerializeField]
    private float waitBetweenBlinkings = 0.5f;
    public float timeToPlay = 15f;

    /// <summary>
    /// Four layouts, each picked with equal chance; a larger sideways offset pairs with a smaller
    /// tilt: 0 with ±18 degrees, 5 with ±14, 10 with ±9 and 15 with ±5.
    /// </summary>
    private int[] posCases = new int[]{1,2,3,4};

    private int[] zRotationCase_1 = new int[]{-18, 18};
    private int xPosCase_1 = 0;
    private int[] xPosCase_2 = new int[]{-5, 5};
    private int[] zRotationCase_2 = new int[]{-14, 14};
    private int[] xPosCase_3 = new int[]{-10, 10};
    private int[] zRotationCase_3 = new int[]{-9 , 9};
    private int[] xPosCase_4 = new int[]{-15, 15};
    private int[] zRotationCase_4 = new int[]{-5, 5};

    private AdRequest adRequest;
    private BannerView bannerAd;

    [SerializeField]
    private CanvasControllerStage3 canvasController;

    [SerializeField]
    private AdManager adManager;

    void Start()
    {
        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;

        allBulbs = new List<GameObject>(GameObject.FindGameObjectsWithTag("Bulb"));
        canvasController.ShowInfo(SceneManager.GetActiveScene().name + "! ready?");

        SettingUpScene(currentSceneIndex);
        LoadAd();

        foreach (GameObject item in allBulbs)
        {
            int caseNumber = posCases[Random.Range(0, posCases.Length)];

            int xPos = 0;
            // Every bulb is raised by 45 to 80 units, whichever case is drawn.
            float yPos = Random.Range(45f , 80f);
            float zRotation = 0f;

            switch (caseNumber)
            {
                case 1:
                    xPos = xPosCase_1;
                    zRotation = zRotationCase_1[Random.Range(0, zRotationCase_1.Length)];
                    break;

                case 2:
                    // The signs of x and of the tilt are drawn separately, so case 3 can give x =
                    // 10 with a tilt of -9 as well as 9.
                    xPos = xPosCase_2[Random.Range(0, xPosCase_2.Length)];
                    zRotation = zRotationCase_2[Random.Range(0, zRotationCase_2.Length)];
                    break;

                case 3:
                    xPos = xPosCase_3[Random.Range(0, xPosCase_3.Length)];
                    zRotation = zRotationCase_3[Random.Range(0, zRotationCase_3.Length)];
                    break;

                case 4:
                    xPos = xPosCase_4[Random.Range(0, xPosCase_4.Length)];
                    zRotation = zRotationCase_4[Random.Range(0, zRotationCase_4.Length)];
                    break;
            }

            // Translate defaults to local space and runs before Rotate, so the offset follows the
            // bulb's existing orientation, not the new tilt.
            item.transform.Translate(xPos, yPos, 0);
            item.transform.Rotate(0f, 0f , zRotation);

            // Each bulb falls at its own rate, from a tenth of normal gravity up to two and a half
            // times it.
            item.GetComponent<Rigidbody2D>().gravityScale = Random.Range(0.1f, 2.5f);
        }
    }

    void Update()
    {
        if (playMode)
        {
            timeToPlay -= Time.deltaTime;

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

        // Build indices 41 to 60 map to a loop limit of 1, 2 or 3; other indices keep the
        // serialized value.
        switch (currentSceneIndex)
        {
            case 41:
            case 44:
            case 46:
            case 49:
            case 52:
            case 55:
            case 58:
                maxLevelLoop = 1;
                break;

            case 42:
            case 45:
            case 47:
            case 50:
            case 53:
            case 56:
            case 59:
                maxLevelLoop = 2;
                break;

            case 43:
            case 48:
            case 51:
            case 54:
            case 57:
            case 60:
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

        // The first bulb in the list always blinks at least once, so totalBlinks is at least one
        // when play mode begins.
        Bulb_Hanging firstBulb = allBulbs[0].GetComponent<Bulb_Hanging>();
        // With maxLevelLoop 2, Random.Range(1, 3) gives 1 or 2, since the int upper bound is
        // excluded.
        int firstLoop = Random.Range(1, maxLevelLoop + 1);
        
        for (int i = 0; i < firstLoop; i++)
            {
                StartCoroutine(firstBulb.BlinkingLight());
                firstBulb.numberOfBlinks ++;
                totalBlinks ++;

                // Removing it keeps the loop below from blinking this bulb a second time.
                allBulbs.Remove(firstBulb.gameObject);
                
                yield return new WaitForSeconds(waitBetweenBlinkings);
            }

        foreach (GameObject item in allBulbs)
        {
            Bulb_Hanging bulb = item.GetComponent<Bulb_Hanging>();

            // Values 1 and 2 out of 0, 1, 2 pass, so each other bulb joins with a two-in-three
            // chance.
            if (Random.Range(0,3) != 0)
            {
                int loop = Random.Range(1, maxLevelLoop + 1);

                for (int i = 0; i < loop; i++)
                {
                    StartCoroutine(bulb.BlinkingLight());
                    bulb.numberOfBlinks ++;
                    totalBlinks ++;

                    // Waiting after every blink spaces the pattern out so the player can count
                    // each one.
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
