/*
 * Ends a level by saving the score and showing the completion UI, and restarts by reloading the
 * active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public bool levelHasEnded = false;
    public bool gameHasEnded = false;
    public float restartDelay;
    public GameObject completeLevelUI;

    public void CompleteLevel()
    {
        levelHasEnded = true;
        FindObjectOfType<Score>().CompleteLevel();
        completeLevelUI.SetActive(true);

    }

    public void RestartLevel()
    {
        // The flag stops repeated calls, such as one per physics step, from reloading more than
        // once.
        if(!gameHasEnded)
        {
            gameHasEnded = true;
            Restart();
        }
    }
    void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
