/*
 * Applies the quality level whose name matches a preset picked from two saved integer settings.
 */
using UnityEngine;

public class LoadQualitySettings : MonoBehaviour
{
    string[] _names;
    string presetName;

    void Start()
    {
        _names = QualitySettings.names;

        // The two values are joined as digits, so ShadowsQuality 2 and GraphicsQuality 3 give "23"
        // and the preset "MSHG". Unset keys read as 0 and give "00". That falls to the default
        // case, as does any value outside 1 to 3.
        string loadSettings = PlayerPrefs.GetInt("ShadowsQuality").ToString() + PlayerPrefs.GetInt("GraphicsQuality").ToString();
        switch (loadSettings)
        {
            case "11":
                presetName = "LSLG";
                Debug.Log(presetName);
                break;
            case "12":
                presetName = "LSMG";
                Debug.Log(presetName);
                break;
            case "13":
                presetName = "LSHG";
                Debug.Log(presetName);
                break;
            case "21":
                presetName = "MSLG";
                Debug.Log(presetName);
                break;
            case "22":
                presetName = "MSMG";
                Debug.Log(presetName);
                break;
            case "23":
                presetName = "MSHG";
                Debug.Log(presetName);
                break;
            case "31":
                presetName = "HSLG";
                Debug.Log(presetName);
                break;
            case "32":
                presetName = "HSMG";
                Debug.Log(presetName);
                break;
            case "33":
                presetName = "HSHG";
                Debug.Log(presetName);
                break;
            default:
                presetName = "LSLG";
                Debug.Log(presetName);
                break;
        }

        // The loop checks every name, so the current level stays if none match, and the last match
        // wins if several do. Passing true applies expensive changes immediately.
        for (int i = 0; i < _names.Length; i++)
        {
            if (_names[i] == presetName)
            {
                QualitySettings.SetQualityLevel(i, true);
            }
        }
    }
}
