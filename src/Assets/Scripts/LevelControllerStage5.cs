/*
 * Runs an endless falling-bulb scene. Update spawns one prefab at a random x and tilt every
 * fallingBulbCreationWave seconds. LostGame shows a retry prompt and slows time to 1% rather than
 * stopping it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelControllerStage5 : MonoBehaviour
{
    [SerializeField]
    private GameObject fallingBulbPrefab;

    [SerializeField]
    private float fallingBulbCreationTime = 1f;
    [SerializeField]
    private float fallingBulbCreationWave = 1f;

    [SerializeField]
    public int score;

    [SerializeField]
    private CanvasControllerStage5 canvasController;

    void Start()
    {
        Time.timeScale = 1f;
        // Time scale is global and survives a scene reload, so this undoes the slow motion set by
        // LostGame.
        Time.fixedDeltaTime = 0.02f;
    }

    void Update()
    {
        if (Time.timeSinceLevelLoad >= fallingBulbCreationTime)
        {
            Instantiate(fallingBulbPrefab, new Vector2(Random.Range(-20f, 20f), 50), Quaternion.Euler(0f, 0f,Random.Range(-180f , 180f)));
            fallingBulbCreationTime = Time.timeSinceLevelLoad + fallingBulbCreationWave;
        }
    }

    public void LostGame()
    {
        canvasController.ShowInfo("Try again!");
        canvasController.retryButton.SetActive(true);
        Time.timeScale = 0.01f;
        Time.fixedDeltaTime = Time.timeScale * 0.01f;
    }

    public void RetryLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
