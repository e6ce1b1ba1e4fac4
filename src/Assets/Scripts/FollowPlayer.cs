using UnityEngine;


public class FollowPlayer : MonoBehaviour
{
    public Transform player;
    public Vector3 offset;

    // Update is called once per frame
    void Update()
    {
        // Keeps a fixed world-space offset; the camera's rotation is never changed here.
        transform.position = player.position + offset;
    }
}
