/*
 * Mutes the step sound while Jump reports the body airborne, and sets the pitch to the rigidbody's
 * speed divided by 5. Speed 5 plays at normal pitch, 10 at double pitch, and standing still at 0.
 */
using UnityEngine;

public class Footsteps : MonoBehaviour
{
    public Rigidbody rb;
    public GameObject player;
    CardboardAudioSource src;
    public Jump jump;

    void Start()
    {
        src = GetComponent<CardboardAudioSource>();
    }

    void Update()
    {
        if (jump.isFalling)
        {
            src.mute = true;
        }
        else
        {
            src.mute = false;
        }

        // adjusting pitch according to speed
        src.pitch = rb.velocity.magnitude / 5f;
    }
}
