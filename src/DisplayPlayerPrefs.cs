/*
 * Shows the integer stored under key once at start, creating the key with 0 if it is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayPlayerPrefs : MonoBehaviour
{
    public string key;

    Text text { get { return GetComponent<Text>(); } }

    void Start()
    {
        if (PlayerPrefs.HasKey(key))
            text.text = PlayerPrefs.GetInt(key).ToString();
        else
        {
            PlayerPrefs.SetInt(key, 0);
            text.text = "0";
        }
    }
}
