/*
 * Counts trigger contacts with objects tagged "Point", shows the running count in ScoreText, and
 * destroys each point so it counts only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddScore : MonoBehaviour
{
    public Text ScoreText;

    int _score;

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Point")
        {
            _score += 1;
            ScoreText.text = _score.ToString();
            Destroy(collider.gameObject);
        }
    }
}
