/*
 * Fades a sprite, or with txt a Text, in and then out each time the object is enabled, then
 * deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class StartScript1 : MonoBehaviour {
Color color;
public bool txt;
void OnEnable () {
if(!txt)
{color=GetComponent<SpriteRenderer>().color;
StartCoroutine(One());}
else
{color=GetComponent<Text>().color;
StartCoroutine(Three());}
}IEnumerator One() {
while(color.a<1)
{color.a=Mathf.Clamp(color.a+0.035f,0f,1f);
gameObject.GetComponent<SpriteRenderer>().color=color;
yield return new WaitForSeconds(0.04f);}
StartCoroutine(Two());
}IEnumerator Two() {
while(color.a>0)
{color.a=Mathf.Clamp(color.a-0.035f,0f,1f);
gameObject.GetComponent<SpriteRenderer>().color=color;
yield return new WaitForSeconds(0.04f);}
gameObject.SetActive(false);
}IEnumerator Three() {
while(color.a<1)
{color.a=Mathf.Clamp(color.a+0.035f,0f,1f);
gameObject.GetComponent<Text>().color=color;
yield return new WaitForSeconds(0.04f);}
StartCoroutine(Four());
}IEnumerator Four() {
while(color.a>0)
{color.a=Mathf.Clamp(color.a-0.035f,0f,1f);
gameObject.GetComponent<Text>().color=color;
yield return new WaitForSeconds(0.04f);}
gameObject.SetActive(false);
}}
