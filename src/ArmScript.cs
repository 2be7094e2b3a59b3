/*
 * Rocks the object about z at 15 degrees per second, and a coroutine reverses the direction every
 * two seconds.
 */
using UnityEngine;
using System.Collections;

public class ArmScript : MonoBehaviour 
{

public int side = -1;

void Start ()
{
StartCoroutine(Rate());
}

void Update () 
{
 transform.Rotate(Vector3.forward * Time.deltaTime * 15 * side);
}

IEnumerator Rate () 
{
 while (true)
  {
   yield return new WaitForSeconds(2);
   side *= -1;
  }
}

}
