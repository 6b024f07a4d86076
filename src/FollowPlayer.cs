/*
 * Each frame places this object at player's position plus a fixed offset, ignoring rotation.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject player;
    public Vector3 offset;

    void Update()
    {
        transform.position = player.transform.position + offset;
    }
}
