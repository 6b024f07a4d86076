/*
 * Eases this object's scale toward 0.6 while the head's pitch lies strictly between from and to,
 * and back toward 1 otherwise.
 */
using UnityEngine;

public class Crouch : MonoBehaviour
{
    public GameObject head;
    [Range(360f, 0f)]
    public float from;
    [Range(360f, 0f)]
    public float to;
    public float transitionSpeed;

    void Update()
    {
        if (head.transform.rotation.eulerAngles.x > from && head.transform.rotation.eulerAngles.x < to)
        {
            Vector3 size = new Vector3(0.6f, 0.6f, 0.6f);
            // Lerp with deltaTime times speed closes a fraction of the gap each frame. Speed 5 at
            // 60 frames per second closes about 8 percent, and Vector3.Lerp clamps that fraction
            // at 1.
            transform.localScale = Vector3.Lerp(transform.localScale, size, Time.deltaTime * transitionSpeed);
        }
        else
        {
            Vector3 size = new Vector3(1f, 1f, 1f);
            transform.localScale = Vector3.Lerp(transform.localScale, size, Time.deltaTime * transitionSpeed);
        }
    }
}
