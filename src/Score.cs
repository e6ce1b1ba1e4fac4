/*
 * Recomputes the level score every frame from forward position minus penalties and distance
 * travelled, and shows it until the level ends. On completion it adds the level score to the
 * persistent game total, then resets its own counters.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public Text scoreText;
    public float scorePenaltyTotal = 0;
    public float levelScoreTotal;
    public float gameScoreTotal;
    public float obsticleScorePenalty = 100f;
    void Start()
    {
        gameScoreTotal = GlobalControl.Instance.gameScoreTotal;
    }

    // Update is called once per frame
    void Update()
    {
        DisplayScore();
        CalculateScore();
    }

    private void DisplayScore()
    {
       if(!FindObjectOfType<GameManager>().levelHasEnded)
        {
            scoreText.text = "Score: " + System.Convert.ToString((int)levelScoreTotal);
        }
    }

    public void SaveScore()
    {
        GlobalControl.Instance.gameScoreTotal += levelScoreTotal;
        GlobalControl.Instance.levelScoreTotal = levelScoreTotal;
    }




    public void ApplyScorePenalty()
    {
        scorePenaltyTotal = obsticleScorePenalty + scorePenaltyTotal;
    }

    public void CompleteLevel()
    {
        SaveScore();
        scorePenaltyTotal = 0f;
        levelScoreTotal = 0f;
    }
    public void CalculateScore()
    {
        // Example: starting at z 0 and driving straight to z 200 with one hit gives 200 - 100 -
        // 201 = -101, since distance starts at 1.
        levelScoreTotal = FindObjectOfType<PlayerMovement>().transform.position.z - scorePenaltyTotal - FindObjectOfType<PlayerMovement>().distanceTravelled;
    }
}
