/*
 * Shows the saved level score once at start, truncated to an integer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelScoreDisplay : MonoBehaviour
{
    public Text scoreText;

    void Start()
    {
        scoreText.text = System.Convert.ToString((int)GlobalControl.Instance.levelScoreTotal);
    }
}
