using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implementers get enter once, trigger every frame, then exit.
/// </summary>
public interface ICardboardGazeResponder
{
    // Called when the user is no longer looking by this object.
    void OnGazeExit();
    // Called every frame the user is still looking at this object.
    void OnGazeTrigger();
    // Called when the user starts looking at this object.
    void OnGazeEnter();
}
