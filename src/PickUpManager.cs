/*
 * On touching a "Coin" trigger, removes the coin, adds one to the saved "Cash" total and plays the
 * pickup clip. A missing Cash key counts as 0.
 */
using UnityEngine;

public class PickUpManager : MonoBehaviour
{
    public AudioClip CoinPickUpClip;

    AudioSource source { get { return GetComponent<AudioSource>(); } }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Coin")
        {
            Destroy(collider.gameObject);
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 1);
            source.PlayOneShot(CoinPickUpClip);
        }
    }
}
