/*
 * Writes CarForce from the SetPart0 level: force at 1, double force at 2, and 0 otherwise.
 */
using UnityEngine;
public class Robot : MonoBehaviour {
public int force;
void Start () {
int set=PlayerPrefs.GetInt("SetPart0");
if(set==1)PlayerPrefs.SetInt("CarForce",force);
else if(set==2)PlayerPrefs.SetInt("CarForce",force*2);
else PlayerPrefs.SetInt("CarForce",0);
}
}
