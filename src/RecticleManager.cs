using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reticle shows while looking down and at game start and end. Only OnLookUp hides it.
/// </summary>
public class RecticleManager : MonoBehaviour
{
    //This script manages enabling and disabling the reticle during gameplay

    //Get the gaze object, which is the entire reticle's GameObject
    public GameObject gaze;

    private void OnEnable()
    {
        //Subscribe Enable and Disable to these events for when the player looks away or towards the bottom menu
        BottomMenuManager.OnLookDown += Enable;
        BottomMenuManager.OnLookUp += Disable;

        //Subscribe Enable to these events for when the game starts or ends
        StartEndManager.OnStart += Enable;
        StartEndManager.OnEnd += Enable;
    }

    /// <summary>
    /// This must mirror OnEnable. The events belong to the type and would otherwise keep calling a
    /// disabled or destroyed object.
    /// </summary>
    private void OnDisable()
    {
        //Unsubscribe Enable and Disable to these events for when the player looks away or towards the bottom menu
        BottomMenuManager.OnLookDown -= Enable;
        BottomMenuManager.OnLookUp -= Disable;

        //Unsubscribe Enable to these events for when the game starts or ends
        StartEndManager.OnStart -= Enable;
        StartEndManager.OnEnd -= Enable;
    }

    public void Enable()
    {
        gaze.SetActive(true);
    }

    public void Disable()
    {
        gaze.SetActive(false);
    }

}
