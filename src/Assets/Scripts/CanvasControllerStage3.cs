/*
 * Drives the Stage 3 UI. Start hides the result panels and the timing frame. Update shows the
 * remaining play time while play mode is on. ShowInfoInPlayMode switches between two hints every
 * two seconds until play mode ends.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class CanvasControllerStage3 : MonoBehaviour
{
    [SerializeField]
    public TextMeshProUGUI infoText, timingText;
    [SerializeField]
    public GameObject infoPanel, levelFailedPanel, levelCompletedPanel, playButton, timingFrame;

    [SerializeField]
    private LevelControllerStage3 levelController;

    void Start()
    {
        levelFailedPanel.SetActive(false);
        levelCompletedPanel.SetActive(false);
        timingFrame.SetActive(false);
    }

    void Update()
    {
        if(levelController.playMode)
        {
            // The "0" format rounds to a whole number, so 4.6 seconds is shown as 5.
            timingText.text = levelController.timeToPlay.ToString("0");
        }

       
    }

    public void ShowInfo(string textToShow)
    {
        infoText.text = textToShow;
    }

    public IEnumerator ShowInfoInPlayMode()
    {
        while (levelController.playMode)
        {
            infoText.text = "repeat it!";
            yield return new WaitForSeconds(2f);
            infoText.text = "(ignore the order)";
            yield return new WaitForSeconds(2f);
        }
    }
}
