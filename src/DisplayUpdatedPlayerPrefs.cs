/*
 * Re-reads the integer under key every frame. While the key is absent, the text keeps its previous
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayUpdatedPlayerPrefs : MonoBehaviour
{
    public string key;

    Text text { get { return GetComponent<Text>(); } }

    void Update()
    {
        if (PlayerPrefs.HasKey(key))
            text.text = PlayerPrefs.GetInt(key).ToString();
    }
}
