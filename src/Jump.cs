/*
 * Applies one upward impulse and plays the jump sound when the head's pitch lies strictly between
 * to and from and the body is grounded.
 */
using UnityEngine;

public class Jump : MonoBehaviour
{
    Rigidbody rb { get { return GetComponent<Rigidbody>(); } }
    AudioSource source { get { return GetComponent<AudioSource>(); } }
    public GameObject head;
    [Range(360f, 0f)]
    public float from;
    [Range(360f, 0f)]
    public float to;
    public float force;
    public bool isFalling;

    void FixedUpdate()
    {
        if (head.transform.rotation.eulerAngles.x < from && head.transform.rotation.eulerAngles.x > to && !isFalling)
        {
            rb.AddForce(new Vector3(0f, force, 0f), ForceMode.Impulse);
            source.Play();
        }
        // isFalling is set on every physics step and cleared only by OnCollisionStay with
        // "Terrain", which Unity runs after the step. So the body counts as grounded only if it
        // touched terrain on the last step. Footsteps reads this flag to mute.
        isFalling = true;
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Terrain")
        {
            isFalling = false;
        }
    }
}
