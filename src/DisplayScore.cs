/*
 * Shows the top high-score slot, HighScore0, once at start, falling back to 0 when it is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayScore : MonoBehaviour {

	Text text { get { return GetComponent<Text> (); } }

	void Start () 
	{
        if (PlayerPrefs.HasKey("HighScore0"))
            text.text = "HIGH SCORE: " + PlayerPrefs.GetInt("HighScore0");
        else
            text.text = "HIGH SCORE: 0";
	}
}
