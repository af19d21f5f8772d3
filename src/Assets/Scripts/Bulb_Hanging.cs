/*
 * Lets a Stage 3 bulb be clicked only while play mode is on. Each click starts a blink and uses up
 * one of this bulb's blinks and one of the level's total blinks. A click when this bulb has no
 * blinks left fails the level. The blink sound is picked at random once, in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bulb_Hanging : MonoBehaviour
{
    // Unity classes and variables
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private Sprite[] statusSprites;
    [SerializeField]
    private AudioClip[] clips;
    private AudioSource source;

    // Classes and variables
    [SerializeField]
    private float blinkingTime = 0.2f;
    [SerializeField]
    public int numberOfBlinks;
    [SerializeField]
    private LevelControllerStage3 levelController;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        levelController = FindObjectOfType<LevelControllerStage3>();

        source = GetComponent<AudioSource>();
        // Integer Range excludes its upper bound, so any index from 0 to Length-1 can be picked,
        // and clips must not be empty.
        source.clip = clips[Random.Range(0, clips.Length)];
    }

    private void OnMouseDown()
    {
        if (levelController.playMode)
        {
            if (numberOfBlinks > 0)
            {
                StartCoroutine(BlinkingLight());
                numberOfBlinks--;
                levelController.totalBlinks--;
            }
            else
            {
                levelController.LevelFailed();
            }
        }
    }

    /// <summary>
    /// Overlapping blinks share the sprite, so an earlier blink can turn the bulb off while a later
    /// one is still running.
    /// </summary>
    public IEnumerator BlinkingLight()
    {
        spriteRenderer.sprite = statusSprites[1];
        source.Play();
        yield return new WaitForSeconds(blinkingTime);
        spriteRenderer.sprite = statusSprites[0];
    }
}
