/*
 * Spawns each prefab in zombie in order, alternating between two spawn points, with a random delay
 * between spawns. Each new zombie gets enliven set, so it wakes without waiting to be seen. After
 * the last spawn, the component disables itself.
 */
using System.Collections;
using System;
using UnityEngine;

public class ZombieSpawn : MonoBehaviour 
{
    public GameObject[] zombie = new GameObject[0];
    public GameObject[] spawn = new GameObject[0];

    private float rate;

    private int unit;

    //============================

    void Start()
    {
        StartCoroutine(SlowUpdate());
    }

    //============================

    IEnumerator SlowUpdate()
    {
        for (var i = 0; i < zombie.Length; i++)
        {
            // Even indices use spawn[1] and odd indices use spawn[0], so spawn needs at least two
            // entries.
            if (i % 2 == 1)
            {
                unit = 0;
            }

            else 
            {
                unit = 1;
            }

            GameObject part = Instantiate(zombie[i], spawn[unit].transform.position, spawn[unit].transform.rotation);
            // Set before the new zombie's Start runs, since Start reads it.
            part.GetComponent<ZombieScript>().enliven = true;

            // The integer Range excludes its maximum, so the delay is a whole number from 6 to 11
            // seconds.
            rate = UnityEngine.Random.Range(6, 12);
            yield return new WaitForSeconds(rate);
        }
        enabled = false;
    }
}
