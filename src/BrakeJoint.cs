/*
 * Breakable piece: when its 2D joint breaks, it slows time, draws on top on layer 10, plays the
 * car sound and emits three debris bursts, then restores time and removes itself.
 */
using UnityEngine;
using System.Collections;

public class BrakeJoint : MonoBehaviour 
{
private PoolDebris debris;
private AudioClip sound;

public bool flag = true;

void Start ()
{
// Both are static values read once here, so they must already be set when Start runs.
debris = PoolDebris.debris;
sound = Manager.car;
}

void OnJointBreak2D () 
{
 Time.timeScale = 0.2f;

 GetComponent<SpriteRenderer>().sortingOrder = 50;
 gameObject.layer = 10;

 AudioSource.PlayClipAtPoint(sound, transform.position, 1f);

 StartCoroutine(SlowUpdate());
}
  
IEnumerator SlowUpdate () 
{
 for (int i = 0; i < 3; i ++)
  {
   debris.Add(transform.position, transform.rotation);

   yield return new WaitForSeconds(0.04f);
  }

 // WaitForSeconds uses scaled time, so at 0.2 the three 0.04 s waits take about 0.6 real seconds.
 Time.timeScale = 1;
 Destroy(gameObject, 5f); 

}

void OnCollisionEnter2D(Collision2D collision)
{
if (flag) AudioSource.PlayClipAtPoint(sound, transform.position, 1f);
}

}
