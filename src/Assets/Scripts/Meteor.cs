/*
 * Counts a meteor's collisions. A planet hit makes that planet blink and adds it to the level
 * controller's blinkedPlanets, which Planet checks against clicks. When the count reaches
 * meteorCollisionTime, the meteor destroys itself. If the controller's oneMeteorLeft is then set,
 * it switches the level to play mode and shows the info panel and timing frame in place of the
 * play button.
 */
using UnityEngine;

public class Meteor : MonoBehaviour
{
    // Unity classes and variables
    [SerializeField]
    private LevelControllerStage2 levelController;
    [SerializeField]
    private CanvasControllerStage2 canvasController;

    // Classes and variables
    private int collisions;

    void Start()
    {
        levelController = FindObjectOfType<LevelControllerStage2>();
        canvasController = FindObjectOfType<CanvasControllerStage2>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Every collision counts, edges as well as planets, so the count decides the meteor's
        // lifetime whatever it hits.
        collisions++;

        if (collision.gameObject.CompareTag("Planet"))
        {
            Planet planet = collision.gameObject.GetComponent<Planet>();
            planet.StartCoroutine(planet.BlinkingLight());
            levelController.blinkedPlanets.Add(collision.gameObject);
        }

        if (collisions == levelController.meteorCollisionTime)
        {
            Destroy(gameObject);

            if (levelController.oneMeteorLeft)
            {
                levelController.playMode = true;
                canvasController.infoPanel.SetActive(true);
                canvasController.playButton.SetActive(false);
                canvasController.timingFrame.SetActive(true);
                levelController.StartCoroutineInCanvas();
            }
        }
    }
}
