using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// The slider value goes straight to both mixers as their level. 0 is the default and -80 is
/// silent.
/// </summary>
public class VolumeChange : MonoBehaviour
{
    //The audio mixer groups that are used for the master volume of the game,
    //differs based on if they are using a cardboard headset or not
    public AudioMixer NormalMixerGroup, CardboardMixerGroup;

    private Slider slider => GetComponent<Slider>();

    private void Start()
    {
        //If the player prefs has the key "MasterVolume",
        if (PlayerPrefs.HasKey("MasterVolume"))
        {
            //Set the master slider value to the player prefs volume,
            slider.value = PlayerPrefs.GetFloat("MasterVolume");
            //and set the volume to the same value if it's loaded
            ChangeVolume();
        }
        else
            //otherwise if the key doesn't exist, it sets it equal to the slider value
            PlayerPrefs.SetFloat("MasterVolume", slider.value);

        //adds a listener for when the value changes on the slider
        slider.onValueChanged.AddListener((float a) => { ChangeVolume(); });
    }

    private void ChangeVolume()
    {
        //If the game isn't muted, change the sound
        if (PlayerPrefs.HasKey("IsMuted") && PlayerPrefs.GetInt("IsMuted") == 0)
        {
            NormalMixerGroup.SetFloat("MasterVolume", slider.value);
            CardboardMixerGroup.SetFloat("CardboardMasterVolume", slider.value);
        }

        //Update the key value for "MasterVolume" to the new slider value
        PlayerPrefs.SetFloat("MasterVolume", slider.value);
    }

}
