/*
 * Sets the sprite from isOn every frame, so any change to that flag shows on the next frame.
 */
using UnityEngine;

public class Bulb_Ceiling : MonoBehaviour
{
    // Unity classes and variables
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private Sprite[] statusSprites;

    // Classes and variables
    [SerializeField]
    public bool isOn;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (isOn)
        {
            spriteRenderer.sprite = statusSprites[1];
        }
        else
        {
            spriteRenderer.sprite = statusSprites[0];
        }
    }
}
