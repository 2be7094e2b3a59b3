/*
 * Spawns one pooled smoke object at this object's pose every physics step.
 */
using UnityEngine;
public class SmokeScript : MonoBehaviour {
public Poolbox smoke;
void FixedUpdate () {
smoke.Add(transform.position,transform.rotation);
}
}
