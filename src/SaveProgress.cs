using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inserts the displayed score into four descending slots, HighScore0 to HighScore3, at most once
/// until ToggleAlreadySaved clears the flag.
/// </summary>
public class SaveProgress : MonoBehaviour
{
    public bool AlreadySaved;

    public void SaveHighScore(Text ScoreText)
    {
        if (!AlreadySaved)
        {
            for (int i = 0; i < 4; i++)
            {
                // The first slot not above the score takes it, so a tie ranks the new score above
                // the old one. For example, {10, 8, 5, 2} with a score of 7 becomes {10, 8, 7, 5}.
                // int.Parse throws on non-numeric text.
                if (PlayerPrefs.GetInt("HighScore" + i) <= int.Parse(ScoreText.text))
                {
                    // Shifting from the bottom copies each slot before overwriting it, and the old
                    // last slot is dropped.
                    for (int k = 3; k > i; k--)
                    {
                        PlayerPrefs.SetInt("HighScore" + k, PlayerPrefs.GetInt("HighScore" + (k - 1)));
                    }
                    PlayerPrefs.SetInt("HighScore" + i, int.Parse(ScoreText.text));
                    break;
                }
            }
        }
        AlreadySaved = true;
    }

    public void ToggleAlreadySaved()
    {
        if (AlreadySaved == false)
        {
            AlreadySaved = true;
        }
        else
        {
            AlreadySaved = false;
        }
    }
}
