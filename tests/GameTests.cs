/*
 * Drives the built level through Engine.RunFrame, holding keys for a run of frames and then
 * checking the player's velocity and rotation, the camera, the score, and the level's completion
 * and reload. The constructor resets the statics that tests change and loads the level. Run
 * replaces the held keys before its frames, so each run holds only the keys it names. Six frames
 * bring five fixed steps, which sets the frame counts below.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, since the engine's state is static: each test starts from a freshly loaded level.
public class GameTests
{
    public GameTests()
    {
        // A static left over from an earlier test would otherwise carry into this one.
        GlobalControl.Instance = null;
        Input.axes.Clear();
        SceneManager.builders["Level"] = Level.Build;
        SceneManager.LoadScene("Level");
        // The builder only runs at the end of the frame in which the load was asked for.
        Run(1);
    }

    static void Run(int frames, params string[] keys)
    {
        Input.keys = keys.ToHashSet();
        for (; frames > 0; frames--)
        {
            Engine.RunFrame();
        }
    }

    static Vector3 Velocity => Level.player.rb.velocity;

    [Fact]
    public void KeysPushThePlayerUntilThatAxisReaches100()
    {
        // After the constructor's frame, 60 frames give 50 fixed steps.
        Run(60, "w");
        Assert.Equal(100f, Velocity.z);
        Run(60, "a");
        Assert.Equal(-100f, Velocity.x);
        Run(120, "d");
        Assert.Equal(100f, Velocity.x);
        Run(120, "s");
        Assert.Equal(-100f, Velocity.z);
        Run(30, "LeftControl");
        Assert.True(Velocity.y < 0);
    }

    [Fact]
    public void MouseAndQETurnThePlayerAndNoInputKeepsItsRotation()
    {
        Quaternion Turn(string axis, float value, string key)
        {
            Input.axes[axis] = value;
            Run(1, key); // Update reads the input
            // Reset after the reading frame, so that any turn made in that frame is discarded.
            Level.player.transform.rotation = new Quaternion(0, 0, 0, 1);
            Run(6, key); // five fixed steps
            Input.axes[axis] = 0;
            return Level.player.transform.rotation;
        }
        // 5 steps of 18 degrees make 90 degrees, and sin(90 / 2) = 0.707.
        Assert.Equal(0.707, Turn("Mouse X", 9, "-").y, 3); // 18 degrees a step about y
        Assert.Equal(0.707, Turn("Mouse Y", 3.6f, "-").x, 3); // 18 degrees a step about x
        // 5 steps of 5 degrees make 25 degrees, and sin(25 / 2) = 0.216.
        Assert.Equal(0.216, Turn("Mouse X", 0, "q").z, 3); // 5 degrees a step about z
        Assert.Equal(-0.216, Turn("Mouse X", 0, "e").z, 3);
        // Turn left every axis at 0, and this run holds no key.
        Run(1);
        Quaternion held = Level.player.transform.rotation;
        Run(6);
        Assert.Equal(held, Level.player.transform.rotation);
    }

    [Fact]
    public void CameraFollowsThePlayerAtItsOffset()
    {
        Run(30, "w", "d", "LeftControl");
        Assert.Equal(Level.player.transform.position + Level.camera.offset, Level.camera.transform.position);
    }

    [Fact]
    public void ScoreIsDistanceGainedLessTravelledAndObstaclePenalty()
    {
        Run(40, "w");
        Assert.Equal(100f, Level.score.scorePenaltyTotal);
        float score = Level.score.levelScoreTotal;
        Assert.Equal(-101f, score, 3); // straight ahead, one obstacle: travelled is gained
        Assert.Equal(Level.player.transform.position.z - 100 - Level.player.distanceTravelled, score);
        // The text is set on the next frame to "Score: " plus the score truncated toward zero.
        Run(1, "w");
        Assert.Equal("Score: " + (int)score, Level.score.scoreText.text);
    }

    [Fact]
    public void EndTriggerCompletesTheLevelAndSavesItsScore()
    {
        Run(500, "w");
        Assert.True(Level.levelScore.gameObject.activeSelf);
        string shown = Level.score.scoreText.text;
        float saved = GlobalControl.Instance.levelScoreTotal;
        // Substring(7) drops "Score: "; the allowance covers the truncation to an integer.
        Assert.Equal(int.Parse(shown.Substring(7)), saved, 1.5);
        Assert.Equal(saved, GlobalControl.Instance.gameScoreTotal);
        Assert.Equal(((int)saved).ToString(), Level.levelScore.scoreText.text);
        Assert.Equal(((int)saved).ToString(), Level.totalScore.scoreText.text);
        Run(60, "w");
        Assert.Equal(shown, Level.score.scoreText.text);
    }

    [Fact]
    public void FallingOrFReloadsTheLevelAndTheTotalCarries()
    {
        GlobalControl first = GlobalControl.Instance;
        PlayerMovement fallen = Level.player;
        // Holds LeftControl until a reload replaces Level.player, failing after 150 frames or
        // below y -17.
        for (int frame = 0; Level.player == fallen; frame++)
        {
            Run(1, "LeftControl");
            Assert.True(frame < 150 && fallen.transform.position.y > -17);
        }
        Assert.Same(first, GlobalControl.Instance);
        // The reloaded level's own GlobalControl object ends up inactive, while Instance stays the
        // first one.
        Assert.False(Level.control.gameObject.activeSelf);
        Run(500, "w");
        float firstScore = first.levelScoreTotal;
        PlayerMovement finished = Level.player;
        Run(2, "f");
        Assert.NotSame(finished, Level.player);
        Run(500, "w");
        // The total is the sum of both finished levels' scores.
        Assert.Equal(firstScore + first.levelScoreTotal, first.gameScoreTotal);
    }
}
