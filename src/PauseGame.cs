using UnityEngine;

/// <summary>
/// Freezes the player while the bottom menu is looked at. The Animator needs states named "Play"
/// and "Pause".
/// </summary>
public class PauseGame : MonoBehaviour
{
    private Animator _animator => GetComponent<Animator>();
    public Rigidbody Player;

    /// <summary>
    /// The events belong to the type, so the handlers must be removed in OnDisable.
    /// </summary>
    private void OnEnable()
    {
        //Add these methods to the event called from BottomMenuManager for when the player gazes away or towards the bottom menu
        BottomMenuManager.OnLookDown += Pause;
        BottomMenuManager.OnLookUp += Unpause;
    }
    private void OnDisable()
    {
        //remove these methods from the event called from BottomMenuManager for when the player gazes away or towards the bottom menu
        BottomMenuManager.OnLookDown -= Pause;
        BottomMenuManager.OnLookUp -= Unpause;
    }

    public void Unpause()
    {
        //Hide the pause image in the pause menu,,
        _animator.Play("Play");
        //and unfreezes the player's position and rotation
        Player.constraints = RigidbodyConstraints.None;
    }

    public void Pause()
    {
        //Show the pause image,,
        _animator.Play("Pause");
        //and freezes the player's position
        Player.constraints = RigidbodyConstraints.FreezePosition;
    }

}
