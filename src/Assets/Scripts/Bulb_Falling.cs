/*
 * Runs a clickable Stage 5 bulb whose sprite follows isOn every frame. It starts off with a
 * one-in-four chance, and each click toggles it. When it touches a trigger, a lit bulb touching
 * the Loose Collider ends the game through the level controller. Any other contact adds 15 to the
 * score and writes it to the canvas. Either way, the bulb is destroyed two seconds later.
 */
using UnityEngine;

public class Bulb_Falling : MonoBehaviour
{
    // Unity classes and variables
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private Sprite[] statusSprites;
    [SerializeField]
    private LevelControllerStage5 levelController;
    [SerializeField]
    private CanvasControllerStage5 canvasController;

    // Classes and variables
    [SerializeField]
    private bool isOn = true;

    void Start()
    {
        levelController = FindObjectOfType<LevelControllerStage5>();
        canvasController = FindObjectOfType<CanvasControllerStage5>();

        spriteRenderer = GetComponent<SpriteRenderer>();

        // The integer Range(0, 4) returns 0 to 3, so about a quarter of the bulbs start off.
        if (Random.Range(0, 4) == 0)
        {
            isOn = false;
        }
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

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // An off bulb touching the Loose Collider still lands in the scoring branch.
        if (isOn && collision.gameObject.CompareTag("Loose Collider"))
        {
            levelController.LostGame();
        }
        else
        {
            levelController.score += 15;
            canvasController.scoreText.text = levelController.score.ToString();
        }
        // Every trigger contact runs this method, so several contacts within the two seconds can
        // each add score.
        Destroy(gameObject, 2.0f);
    }

    private void OnMouseDown()
    {
        if (isOn)
        {
            isOn = false;
        }
        else
        {
            isOn = true;
        }
    }
}
