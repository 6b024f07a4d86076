/*
 * Rolls once per empty transform and spawns a coin there on success. It tags each spawned coin
 * "Coin" so PickUpManager collects it, and destroys the remaining coins along with this placer.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinPlacer : MonoBehaviour
{
    [Range(0, 100)]
    public int ChanceForSpawn;
    public Transform[] EmptyTransforms;
    public GameObject CoinlePrefab;
    /// <summary>
    /// Holds only the coins this placer created, so OnDestroy can remove them, since they are
    /// instantiated without a parent.
    /// </summary>
    List<GameObject> _coinsList;

    void Start()
    {
        _coinsList = new List<GameObject>();
        GenerateCoins();
        foreach (GameObject coin in _coinsList)
        {
            coin.tag = "Coin";
        }
    }

    void GenerateCoins()
    {
        for (int i = 0; i < EmptyTransforms.Length; i++)
        {
            // The integer Random.Range excludes its maximum, so the roll is 1 to 100. A chance of 0
            // never spawns; 100 always spawns.
            if (ChanceForSpawn >= Random.Range(1, 101))
                _coinsList.Add(Instantiate(CoinlePrefab, EmptyTransforms[i].position, Quaternion.identity));
        }
    }

    void OnDestroy()
    {
        foreach (GameObject coin in _coinsList)
        {
            Destroy(coin);
        }
    }
}
