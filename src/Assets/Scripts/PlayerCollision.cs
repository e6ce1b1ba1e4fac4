/*
 * Adds a score penalty each time the player hits a collider tagged Obstacle.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    public PlayerMovement movement;

    void OnCollisionEnter(Collision collisionInfo)
    {
        if(collisionInfo.collider.tag == "Obstacle")
        {
            FindObjectOfType<Score>().ApplyScorePenalty();
        }
    }
}
