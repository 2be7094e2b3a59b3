/*
 * Toggles the SpriteRenderer every timer seconds forever, so the sprite blinks with a full on/off
 * period of twice timer.
 */
using UnityEngine;
using System.Collections;

public class BlinkScript : MonoBehaviour 
{
public float timer = 1f;

void Start () 
{
StartCoroutine(SlowUpdate());
}

IEnumerator SlowUpdate () 
{
 while (true)
  {
   GetComponent<SpriteRenderer>().enabled = !GetComponent<SpriteRenderer>().enabled;
   yield return new WaitForSeconds(timer);
  }
}

}
