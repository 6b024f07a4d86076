/*
 * Opens Menu and hides ScoreText when this object's pitch lies strictly between from and to, and
 * reverses that when the pitch drops below from. It raises OnLookDown or OnLookUp once per change,
 * because each branch also checks the menu's current IsOpen state.
 */
using System;
using UnityEngine;

public class BottomMenuManager : MonoBehaviour
{
    public delegate void LookUp();
    public static event LookUp OnLookUp;
    public delegate void LookDown();
    public static event LookDown OnLookDown;

    [Range(360f, 0f)]
    public float from;
    [Range(360f, 0f)]
    public float to;
    public Menu Menu;
    public MenuComponent ScoreText;

    void Update()
    {
        if (transform.rotation.eulerAngles.x > from && transform.rotation.eulerAngles.x < to && this.Menu.IsOpen == false)
        {
            ScoreText.IsOpen = false;
            this.Menu.IsOpen = true;
            if (OnLookDown != null) OnLookDown();
        }
        // Pitch comes from eulerAngles.x, which runs from 0 to 360. A pitch at or above to leaves
        // an open menu open.
        if (transform.rotation.eulerAngles.x < from && this.Menu.IsOpen == true)
        {
            ScoreText.IsOpen = true;
            this.Menu.IsOpen = false;
            if (OnLookUp != null) OnLookUp();
        }
    }
}
