/*
 * Completes the level through the game manager when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class EndTrigger : MonoBehaviour
{
    public GameManager gameManager;
    public Score score;

    public void OnTriggerEnter(Collider collisionInfo) 
    {
        if(collisionInfo.GetComponent<Collider>().tag == "Player")
        {
            gameManager.CompleteLevel();
        }
    }
}
