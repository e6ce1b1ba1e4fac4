/*
 * Shows the running game score total once at start, truncated to an integer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TotalScoreDisplay : MonoBehaviour
{
    public Text scoreText;

    void Start()
    {
        scoreText.text = System.Convert.ToString((int)GlobalControl.Instance.gameScoreTotal);
    }
}
