/*
 * For each empty transform, rolls against ChanceForSpawn. On success it spawns one prefab chosen
 * by the weights in ChanceForObject, optionally with a random yaw. Spawned objects are destroyed
 * with this component.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomObjectPlacer : MonoBehaviour
{
    [Range(0, 100)]
    public int ChanceForSpawn = 100;
    public GameObject[] ObjectPrefabs;
    public int[] ChanceForObject;
    List<GameObject> _objectsList;
    public Transform[] EmptyTransforms;
    public bool RandomRotation;

    void Start()
    {
        _objectsList = new List<GameObject>();

        // Turns the weights into running totals in place, so {50, 30, 20} becomes {50, 80, 100}.
        // The weights need not sum to 100.
        for (int i = 1; i < ChanceForObject.Length; i++)
        {
            ChanceForObject[i] += ChanceForObject[i - 1];
        }
        GenerateObstacles();
    }

    void GenerateObstacles()
    {
        int rand;

        if (RandomRotation == true)
        {
            for (int i = 0; i < EmptyTransforms.Length; i++)
            {
                if (ChanceForSpawn >= Random.Range(1, 101))
                {
                    // Rolls from 1 to the total weight, inclusive. A roll of 65 against {50, 80,
                    // 100} passes 50 and stops at index 1. A zero weight repeats the previous
                    // total and is never chosen. ObjectPrefabs needs an entry for each index that
                    // can be reached.
                    rand = Random.Range(1, ChanceForObject[ChanceForObject.Length - 1] + 1);
                    for (int k = 0; k < ChanceForObject.Length; k++)
                    {
                        if (rand <= ChanceForObject[k])
                        {
                            _objectsList.Add(Instantiate(ObjectPrefabs[k], EmptyTransforms[i].position, Quaternion.Euler(0f, Random.Range(0f, 360f), 0f)));
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < EmptyTransforms.Length; i++)
            {
                if (ChanceForSpawn >= Random.Range(1, 101))
                {
                    rand = Random.Range(1, ChanceForObject[ChanceForObject.Length - 1] + 1);
                    for (int k = 0; k < ChanceForObject.Length; k++)
                    {
                        if (rand <= ChanceForObject[k])
                        {
                            _objectsList.Add(Instantiate(ObjectPrefabs[k], EmptyTransforms[i].position, Quaternion.identity));
                            break;
                        }
                    }
                }
            }
        }
    }

    void OnDestroy()
    {
        foreach(GameObject obj in _objectsList)
        {
            Destroy(obj);
        }
    }
}
