using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Audio;

/// <summary>
/// Mute state lives in the "IsMuted" pref (1 muted, 0 unmuted) and survives restarts. Muting writes
/// -80 to both mixers. Unmuting writes the saved "MasterVolume" pref back.
/// </summary>
public class MuteMaster : MonoBehaviour
{
    //The images for the muted and unmuted states
    public Sprite muted, unmuted;
    //The audio mixer groups that are used for the master volume of the game,
    //differs based on if they are using a cardboard headset or not
    public AudioMixer NormalMixerGroup, CardboardMixerGroup;

    /// <summary>
    /// These look up the component on every access, so the Image and the Button must sit on this
    /// same GameObject.
    /// </summary>
    private Image image => GetComponent<Image>();
    private Button button => GetComponent<Button>();

    private void Start()
    {
        //If the player prefs already has the key for the mute option,
        if (PlayerPrefs.HasKey("IsMuted"))
        {
            //check if it's equal to 1, which means it's set to the muted state
            if (PlayerPrefs.GetInt("IsMuted") == 1)
            {
                //set the image to the muted image
                image.sprite = muted;
                //and the mixers' master volume to -80 so it's silenced
                NormalMixerGroup.SetFloat("MasterVolume", -80f);
                // The two mixers expose differently named parameters, so each call needs its own
                // name.
                CardboardMixerGroup.SetFloat("CardboardMasterVolume", -80f);
            }
        }
        else
        {
            //if there is no key for the mute option, creates one and sets it to 0
            PlayerPrefs.SetInt("IsMuted", 0);
        }

        //Add a listiner to when this button is pressed to toggle the sound
        button.onClick.AddListener(() => { ToggleSound(); });
    }

    /// <summary>
    /// Does nothing if the "IsMuted" key is missing. Start creates the key, so it is normally
    /// present. If "MasterVolume" was never saved, unmuting restores 0.
    /// </summary>
    public void ToggleSound()
    {
        //If the player prefs already has the key for the mute option,        
        if (PlayerPrefs.HasKey("IsMuted"))
        {
            //check if it's equal to 1, which means it's set to the muted state
            if (PlayerPrefs.GetInt("IsMuted") == 1)
            {
                //if it is muted, set the master volume to the playerprefs master volume
                NormalMixerGroup.SetFloat("MasterVolume", PlayerPrefs.GetFloat("MasterVolume"));
                CardboardMixerGroup.SetFloat("CardboardMasterVolume", PlayerPrefs.GetFloat("MasterVolume"));

                //change the image to show it's unmuted,
                image.sprite = unmuted;
                //and update the playerprefs key to show it's unmuted
                PlayerPrefs.SetInt("IsMuted", 0);
            }
            else
            {
                //otherwise if it's unmuted, set the image to muted
                image.sprite = muted;
                //set the master volume to -80, which will silence it
                NormalMixerGroup.SetFloat("MasterVolume", -80f);
                CardboardMixerGroup.SetFloat("CardboardMasterVolume", -80f);
                //and change the playerprefs key to say it's muted
                PlayerPrefs.SetInt("IsMuted", 1);
            }
        }
    }

}
