/*
 * Fades the UI Image in by 0.03 alpha every 0.05 s.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BloodPanel : MonoBehaviour 
{
 
Color color;
 
void Start ()
{
color = this.gameObject.GetComponent<Image>().color;
StartCoroutine(SlowUpdate());
}

IEnumerator SlowUpdate () 
{
 while (color.a < 1f)
  {
   // The clamp to 1 lets the loop end: from 0, 33 steps reach 0.99 and the 34th is clamped to 1.
   color.a = Mathf.Clamp(color.a + 0.03f, 0f, 1f);
   this.gameObject.GetComponent<Image>().color = color;

   yield return new WaitForSeconds(0.05f);
  }   

}

}
