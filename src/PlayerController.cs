/*
 * Turns the body to follow the head's yaw and roll each frame, and pushes it forward on every
 * physics step with a slowly growing force.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    Rigidbody rb { get { return GetComponent<Rigidbody>(); } }

    public float speed = 10f;
    public GameObject head;
    public float maxSpeed;
    public float factor;

    void Update()
    {
        transform.eulerAngles = new Vector3(0f, head.transform.eulerAngles.y - head.transform.eulerAngles.z, head.transform.eulerAngles.z);
    }

    void FixedUpdate()
    {
        if (speed < maxSpeed)
        {
            // The increase shrinks as speed rises: speed 10 with factor 10 adds 0.01 per step.
            // Speed can pass maxSpeed by one step.
            speed += 1f / speed / factor;
        }
        rb.AddForce(transform.forward * speed);
    }
}
