/*
 * Rotates about the local x axis at speed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Spin : MonoBehaviour
{
    public float speed = 10f;

    void Update()
    {
        transform.Rotate(Vector3.right, speed * Time.deltaTime);
    }
}
