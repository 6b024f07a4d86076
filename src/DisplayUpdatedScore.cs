/*
 * Copies the live score text into the end-screen text when StartEndManager raises OnEnd. It is
 * subscribed only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayUpdatedScore : MonoBehaviour
{
    void OnEnable()
    {
        StartEndManager.OnEnd += UpdateScore;
    }

    void OnDisable()
    {
        StartEndManager.OnEnd -= UpdateScore;
    }

    void UpdateScore()
    {
        // GameObject.Find matches by name and finds only active objects, so both objects must
        // exist and be active when OnEnd fires.
        GameObject.Find("End Score Text").GetComponent<Text>().text = GameObject.Find("Score Text").GetComponent<Text>().text;
    }
}
