/*
 * Plays a clip through a chosen mixer group each time the Button on this object is clicked.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{
    public AudioClip sound;
    public AudioMixerGroup mixerGroup;

    Button button { get { return GetComponent<Button>(); } }
    AudioSource source { get { return GetComponent<AudioSource>(); } }

    void Start()
    {
        // The source property uses GetComponent, which returns the first AudioSource, so an
        // AudioSource already on the object would be the one configured here.
        gameObject.AddComponent<AudioSource>();
        source.outputAudioMixerGroup = mixerGroup;
        source.clip = sound;
        source.playOnAwake = false;
        button.onClick.AddListener(() => PlaySound());
    }

    void PlaySound()
    {
        source.PlayOneShot(sound);
    }
}
