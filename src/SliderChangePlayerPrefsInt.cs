using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Saves an int slider under Key and restores it on start.
/// </summary>
public class SliderChangePlayerPrefsInt : MonoBehaviour
{
    public string Key;

    private Slider _slider => GetComponent<Slider>();

    private void Start()
    {
        //Checks if it has the passed in key is in the playerprefs,
        if (PlayerPrefs.HasKey(Key))
            //and sets the slider to its value if it has it
            _slider.value = PlayerPrefs.GetInt(Key);
        else
            //otherwise, it will make one set to the current slider value
            PlayerPrefs.SetInt(Key, (int)_slider.value);

        //Add a listener for when the slider value is changed,
        _slider.onValueChanged.AddListener((float a) => { SaveSliderValue(); });
    }

    private void SaveSliderValue()
    {
        //Update the playerprefs value to equal the new slider value
        PlayerPrefs.SetInt(Key, (int)_slider.value);
    }
}
