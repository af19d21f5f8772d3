/*
 * Holds Stage 5's info text, score text and retry button. Start hides the button and clears both
 * texts, and ShowInfo replaces the info message.
 */
using TMPro;
using UnityEngine;

public class CanvasControllerStage5 : MonoBehaviour
{
    [SerializeField]
    public TextMeshProUGUI infoText, scoreText;
    [SerializeField]
    public GameObject retryButton;

    [SerializeField]
    private LevelControllerStage5 levelController;

    void Start()
    {
        retryButton.SetActive(false);
        ShowInfo(string.Empty);
        scoreText.text = string.Empty;
    }

    void Update()
    {
        
    }

    public void ShowInfo(string textToShow)
    {
        infoText.text = textToShow;
    }
}
