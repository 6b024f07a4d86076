// Stand-in for the Cardboard SDK's CardboardAudioSource, not the SDK: a component with only the
// mute flag and pitch that the game sets; it makes no sound.
using UnityEngine;

public class CardboardAudioSource : MonoBehaviour
{
    public bool mute;
    public float pitch = 1f;
}
