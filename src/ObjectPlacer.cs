/*
 * Spawns one ObjectPrefab at every empty transform on Start, optionally with a random yaw between
 * 0 and 360 degrees. It destroys every object it spawned when this component is destroyed. Unlike
 * the chance-based placers, it never skips a point.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPlacer : MonoBehaviour
{
    public Transform[] EmptyTransforms;
    public GameObject ObjectPrefab;
    /// <summary>
    /// Tracks the spawned instances because they are created without a parent and would otherwise
    /// outlive this object.
    /// </summary>
    List<GameObject> _objectList;
    public bool RandomRotation;

    void Start()
    {
        _objectList = new List<GameObject>();
        GenerateObstacles();
    }

    void GenerateObstacles()
    {
        if (RandomRotation == true)
        {
            for (int i = 0; i < EmptyTransforms.Length; i++)
            {
                _objectList.Add(Instantiate(ObjectPrefab, EmptyTransforms[i].position, Quaternion.Euler(0f, Random.Range(0f, 360f), 0f)));
            }
        }
        else
        {
            for (int i = 0; i < EmptyTransforms.Length; i++)
            {
                _objectList.Add(Instantiate(ObjectPrefab, EmptyTransforms[i].position, Quaternion.identity));
            }
        }
    }

    void OnDestroy()
    {
        foreach (GameObject obj in _objectList)
        {
            Destroy(obj);
        }
    }
}
