/*
 * Locks the rigidbody's position whenever StartEndManager raises OnStart or OnEnd, and Unfreeze
 * releases it.
 */
using UnityEngine;

public class Freeze : MonoBehaviour
{
    Rigidbody _rb { get { return GetComponent<Rigidbody>(); } }

    void OnEnable()
    {
        StartEndManager.OnStart += DoFreeze;
        StartEndManager.OnEnd += DoFreeze;
    }

    void OnDisable()
    {
        StartEndManager.OnStart -= DoFreeze;
        StartEndManager.OnEnd -= DoFreeze;
    }

    public void DoFreeze()
    {
        // Assigning FreezePosition replaces the whole constraint set, so any rotation locks are
        // cleared as well.
        _rb.constraints = RigidbodyConstraints.FreezePosition;
    }

    public void Unfreeze()
    {
        _rb.constraints = RigidbodyConstraints.None;
    }
}
