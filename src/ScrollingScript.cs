/*
 * Moves a parallax layer so that x is CarScript.position×speed; for example, 0.25 with the car at
 * 40 gives 10.
 */
using UnityEngine;
public class ScrollingScript : MonoBehaviour {
public float speed=0.25f;
void Update () {
transform.position=new Vector3(CarScript.position*speed, 0, 0);
}
}
