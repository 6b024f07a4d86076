/*
 * Public helpers that activate or deactivate a given GameObject.
 */
using UnityEngine;

public class SetActiveObject : MonoBehaviour
{
    public void Enable(GameObject go)
    {
        go.SetActive(true);
    }

    public void Disable(GameObject go)
    {
        go.SetActive(false);
    }
}
