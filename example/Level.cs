// The engine's part for one level: Build makes the scene's objects and sets their fields as the Inspector would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Level
{
    public static GlobalControl control;
    public static PlayerMovement player;
    public static FollowPlayer camera;
    public static Score score;
    public static LevelScoreDisplay levelScore;
    public static TotalScoreDisplay totalScore;

    public static void Build()
    {
        // Level keeps the objects that Main and the tests read in static fields, and each Build
        // overwrites them, so they name the latest level's objects.
        control = new GameObject().AddComponent<GlobalControl>();
        GameObject levelComplete = new GameObject();
        // Deactivated before its components are added, so AddComponent sends them no Awake; it
        // stays hidden until something activates it when the level is completed.
        levelComplete.SetActive(false);
        levelScore = levelComplete.AddComponent<LevelScoreDisplay>();
        levelScore.scoreText = levelComplete.AddComponent<Text>();
        totalScore = levelComplete.AddComponent<TotalScoreDisplay>();
        totalScore.scoreText = levelComplete.AddComponent<Text>();
        GameManager gameManager = new GameObject().AddComponent<GameManager>();
        gameManager.completeLevelUI = levelComplete;
        GameObject body = new GameObject { tag = "Player" };
        // Rigidbody and Collider come before PlayerMovement, whose Awake runs inside AddComponent
        // and so can already find them.
        body.AddComponent<Rigidbody>();
        body.AddComponent<Collider>();
        player = body.AddComponent<PlayerMovement>();
        body.AddComponent<PlayerCollision>().movement = player;
        score = new GameObject().AddComponent<Score>();
        score.scoreText = score.gameObject.AddComponent<Text>();
        camera = new GameObject().AddComponent<FollowPlayer>();
        camera.player = body.transform;
        // 2 above and 6 behind on z; the test expects the camera at the player's position plus
        // this.
        camera.offset = new Vector3(0, 2, -6);
        GameObject obstacle = new GameObject { tag = "Obstacle" };
        // Against the player's 1-unit box the two overlap once |dz| < (1 + 2) / 2 = 1.5, from
        // player z 28.5. Only the player has a Rigidbody, so the contact is found from its side.
        obstacle.transform.position = new Vector3(0, 0, 30);
        obstacle.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        EndTrigger end = new GameObject().AddComponent<EndTrigger>();
        end.transform.position = new Vector3(0, 0, 800);
        Collider endBox = end.gameObject.AddComponent<Collider>();
        // With the player's 1-unit box this is entered past z 797.5, and being a trigger it sends
        // OnTriggerEnter, not OnCollisionEnter.
        endBox.size = new Vector3(400, 400, 4);
        endBox.isTrigger = true;
        end.gameManager = gameManager;
        end.score = score;
    }

    public static void Main()
    {
        // LoadScene only records the name; this first frame builds the level at its end, and Start
        // runs on the next frame.
        SceneManager.builders["Level"] = Build;
        SceneManager.LoadScene("Level");
        Engine.RunFrame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Each line is keys, a frame count, then optional Mouse X and Mouse Y; for example,
            // "wc 30 1.5" holds w and LeftControl for 30 frames with Mouse X 1.5 and Mouse Y 0.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Input.keys = words[0].Select(key => key == 'c' ? "LeftControl" : key.ToString()).ToHashSet();
            Input.axes["Mouse X"] = words.Length > 2 ? float.Parse(words[2]) : 0;
            Input.axes["Mouse Y"] = words.Length > 3 ? float.Parse(words[3]) : 0;
            for (int frame = int.Parse(words[1]); frame > 0; frame--)
            {
                Engine.RunFrame();
            }
            Quaternion r = player.transform.rotation;
            Console.WriteLine($"player {player.transform.position} rotation ({r.x:F2}, {r.y:F2}, {r.z:F2}, {r.w:F2}) camera {camera.transform.position} {score.scoreText.text}");
            // A null level score text means nothing has written it yet, so the second line is left
            // out.
            if (levelScore.scoreText.text != null)
            {
                Console.WriteLine($"level score {levelScore.scoreText.text}, total score {totalScore.scoreText.text}");
            }
        }
    }
}
