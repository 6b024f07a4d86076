/*
 * Exposes the sibling Animator's "IsOpen" bool as IsOpen; the Animator is fetched once, in Awake.
 */
using UnityEngine;

public class MenuComponent : MonoBehaviour
{
    public bool IsOpen
    {
        get { return _animator.GetBool("IsOpen"); }
        set { _animator.SetBool("IsOpen", value); }
    }

    Animator _animator;

    public void Awake()
    {
        _animator = GetComponent<Animator>();
    }
}
