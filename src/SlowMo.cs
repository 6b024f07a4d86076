/*
 * Sets the global time scale to factor every frame, overriding other changes. A factor of 0.5
 * halves game speed.
 */
using UnityEngine;

public class SlowMo : MonoBehaviour
{
    public float factor;

    void Update()
    {
        Time.timeScale = factor;
    }
}
