/*
 * Gives a planet a timed blink and checks the player's clicks in play mode against the level
 * controller's blinkedPlanets. Each matching click removes one occurrence, so a planet hit twice
 * needs two clicks, and a second click after one hit fails the level.
 */
using System.Collections;
using UnityEngine;

public class Planet : MonoBehaviour
{
    // Unity classes and variables
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private Sprite[] statusSprites;

    // Classes and variables
    [SerializeField]
    private float blinkingTime = 0.2f;
    [SerializeField]
    private LevelControllerStage2 levelController;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        levelController = FindObjectOfType<LevelControllerStage2>();
    }

    private void OnMouseDown()
    {
        if (levelController.playMode)
        {
            if (levelController.blinkedPlanets.Contains(gameObject))
            {
                StartCoroutine(BlinkingLight());
                levelController.blinkedPlanets.Remove(gameObject);
            }
            else
            {
                levelController.LevelFailed();
            }
        }
    }

    public IEnumerator BlinkingLight()
    {
        spriteRenderer.sprite = statusSprites[1];
        // The lit sprite shows for blinkingTime (0.2 s by default) of scaled time, then the unlit
        // one returns.
        yield return new WaitForSeconds(blinkingTime);
        spriteRenderer.sprite = statusSprites[0];
    }
}
