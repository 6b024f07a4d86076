/*
 * Drives a menu through an Animator bool named "IsOpen". The menu takes input only while the
 * animator's base layer is in a state named "Open".
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public bool IsOpen
    {
        get { return _animator.GetBool("IsOpen"); }
        set { _animator.SetBool("IsOpen", value); }
    }

    Animator _animator;
    CanvasGroup _canvasGroup;

    public void Awake()
    {
        _animator = GetComponent<Animator>();
        _canvasGroup = GetComponent<CanvasGroup>();

        var _selfRectTransform = GetComponent<RectTransform>();
        // Zero offsets make the rect fill its anchor area exactly.
        _selfRectTransform.offsetMax = _selfRectTransform.offsetMin = new Vector2(0f, 0f);
    }

    public void Update()
    {
        // In any other state the group ignores interaction and does not block raycasts.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("Open"))
        {
            _canvasGroup.interactable = _canvasGroup.blocksRaycasts = true;
        }
        else
        {
            _canvasGroup.interactable = _canvasGroup.blocksRaycasts = false;
        }
    }
}
