/*
 * On start, zeroes the four high-score slots that SaveProgress ranks and DisplayScore reads.
 */
using UnityEngine;

public class ResetHighScores : MonoBehaviour
{
    void Start()
    {
        PlayerPrefs.SetInt("HighScore0", 0);
        PlayerPrefs.SetInt("HighScore1", 0);
        PlayerPrefs.SetInt("HighScore2", 0);
        PlayerPrefs.SetInt("HighScore3", 0);
    }
}
