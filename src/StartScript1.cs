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
StartCoroutine(FadeIn());}
else
{color=GetComponent<Text>().color;
StartCoroutine(FadeInText());}
}IEnumerator FadeIn() {
while(color.a<1)
{color.a=Mathf.Clamp(color.a+0.035f,0f,1f);
gameObject.GetComponent<SpriteRenderer>().color=color;
yield return new WaitForSeconds(0.04f);}
StartCoroutine(FadeOut());
}IEnumerator FadeOut() {
while(color.a>0)
{color.a=Mathf.Clamp(color.a-0.035f,0f,1f);
gameObject.GetComponent<SpriteRenderer>().color=color;
yield return new WaitForSeconds(0.04f);}
gameObject.SetActive(false);
}IEnumerator FadeInText() {
while(color.a<1)
{color.a=Mathf.Clamp(color.a+0.035f,0f,1f);
gameObject.GetComponent<Text>().color=color;
yield return new WaitForSeconds(0.04f);}
StartCoroutine(FadeOutText());
}IEnumerator FadeOutText() {
while(color.a>0)
{color.a=Mathf.Clamp(color.a-0.035f,0f,1f);
gameObject.GetComponent<Text>().color=color;
yield return new WaitForSeconds(0.04f);}
gameObject.SetActive(false);
}}
