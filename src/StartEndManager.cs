/*
 * Starts and ends a run. Start shows the start menu, raises OnStart and turns off head-driven menu
 * switching. Hitting an "Obstacle" trigger saves the high score, shows the end menu, removes the
 * obstacle's whole hierarchy and raises OnEnd, which Freeze and DisplayUpdatedScore handle.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartEndManager : MonoBehaviour
{
    public delegate void GameStart();
    public static event GameStart OnStart;
    public delegate void GameEnd();
    public static event GameEnd OnEnd;

    public Menu StartMenu;
    public Menu EndMenu;
    public MenuComponent ScoreText;
    public GameObject Head;
    public SaveProgress SaveProgress;
    public Text ScoreTextUI;

    void Start()
    {
        ScoreText.IsOpen = false;
        StartMenu.IsOpen = true;
        OnStart();
        // Disabling BottomMenuManager stops head pitch from toggling the bottom menu and score
        // text while this menu is shown.
        Head.GetComponent<BottomMenuManager>().enabled = false;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Obstacle")
        {
            SaveProgress.SaveHighScore(ScoreTextUI);
            transform.Translate(new Vector3(0f, 0.1f, 0f), Space.Self);
            EndMenu.IsOpen = true;
            // Destroying root removes the top object of the obstacle's hierarchy rather than only
            // the object holding the collider.
            Destroy(collider.transform.root.gameObject);
            OnEnd();
            Head.GetComponent<BottomMenuManager>().enabled = false;
            ScoreText.IsOpen = false;
        }
    }
}
