/*
 * Public helpers that switch the BottomMenuManager on a given head object on or off, and open a
 * given score text.
 */
using UnityEngine;

public class SetActiveComponent : MonoBehaviour
{
    public void DisableBottomMenu(GameObject head)
    {
        head.GetComponent<BottomMenuManager>().enabled = false;
    }

    public void EnableBottomMenu(GameObject head)
    {
        head.GetComponent<BottomMenuManager>().enabled = true;
    }

    public void EnableScoreText(MenuComponent scoreText)
    {
        scoreText.IsOpen = true;
    }
}
