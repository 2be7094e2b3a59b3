/*
 * Launches the barrel with a random velocity and stops its flame after four seconds.
 */
using UnityEngine;
using System.Collections;

public class BarrelScript : MonoBehaviour 
{
public ParticleSystem flame;

public int onX;
public int onY;

void Start () 
{
 // Integer Random.Range excludes its maximum, so each factor is 2 to 4; onX and onY set the sign,
 // e.g. onX -1 gives x speed -2 to -4.
 int unitX = Random.Range(2, 5);
 int unitY = Random.Range(2, 5);

 GetComponent<Rigidbody2D>().velocity = new Vector3(onX * unitX, onY * unitY, 0);
 StartCoroutine(Timer());
}

IEnumerator Timer () 
{
 yield return new WaitForSeconds(4);
 flame.Stop();
}

}
