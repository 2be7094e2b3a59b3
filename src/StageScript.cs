/*
 * Keeps either the garage (saved "Repeat" is 1) or the level and destroys the other, with forced
 * garbage collection around the swap.
 */
using System;
using UnityEngine;
public class StageScript : MonoBehaviour {
public GameObject level;
public GameObject garage;
void Awake () {
GC.Collect();
int unit=PlayerPrefs.GetInt("Repeat");
if(unit==1)
{garage.SetActive(true);
Destroy(level);}
else
{level.SetActive(true);
Destroy(garage);}
GC.WaitForPendingFinalizers();
GC.Collect();
}
}
