using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class ResetSettings : MonoBehaviour
{
    //the sliders for sound volume, graphics quality, and shadow quality
    public Slider SoundSlider, GraphicsSlider, ShadowsSlider;
    //the image component for the image to show if the game is muted or not, we need to change that if the mute settings are being reset
    public Image image;
    //the image of the unmuted state
    public Sprite unmuted;
    //the MasterMixer's CardboardSoundEffect group, must be set to the same group as the VolumeSlider script's mixergroup
    public AudioMixer mixerGroup;

    /// <summary>
    /// 0 is the default level and -80 means silent. Setting a slider value fires its onValueChanged
    /// listeners.
    /// </summary>
    public void ResetToDefault()
    {
        //Sets the playerprefs master volume to 0, which is the default volume
        PlayerPrefs.SetFloat("MasterVolume", 0f);
        //Sets the visual slider's value to 0 to match, the default volume of 0
        SoundSlider.value = 0f;

        //Check if the current settings are muted
        if (PlayerPrefs.GetInt("IsMuted") == 1)
        {
            //If they are, reset the mute settings, and change the sprite to the unmuted image
            PlayerPrefs.SetInt("IsMuted", 0);
            // Only the mute flag and icon reset here; the mixer is written below.
            image.sprite = unmuted;
        }

        //Sets the mixer group to the default Master Volume
        mixerGroup.SetFloat("MasterVolume", PlayerPrefs.GetFloat("MasterVolume"));

        //Sets the graphics and shadow quality settings to the defaults
        GraphicsSlider.value = 2;
        ShadowsSlider.value = 1;
    }

}
