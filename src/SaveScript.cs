/*
 * Shows an element only while the saved value equals num. In garage mode it checks every 0.2 s and
 * toggles an Image (with gui) or a SpriteRenderer; otherwise it checks once on enable and
 * deactivates the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class SaveScript : MonoBehaviour {
int unit;
/// <summary>
/// Starts true, so the first check hides a visible renderer if the value already differs.
/// </summary>
bool flag=true;
public bool garage;
public bool gui;
public string save;
public int num;
void OnEnable () {
if(garage&&gui)StartCoroutine(ImageUpdate());
else if(garage)StartCoroutine(SpriteUpdate());
else
{int unit=PlayerPrefs.GetInt(save);
if(unit!=num)gameObject.SetActive(false);}
}IEnumerator ImageUpdate() {
while(true)
{unit=PlayerPrefs.GetInt(save);
if(unit==num&&!flag)
{GetComponent<Image>().enabled=true;
flag=true;}
else if(unit!=num&&flag)
{GetComponent<Image>().enabled=false;
flag=false;}
yield return new WaitForSeconds(0.2f);}
}IEnumerator SpriteUpdate() {
while(true)
{unit=PlayerPrefs.GetInt(save);
if(unit==num&&!flag)
{GetComponent<SpriteRenderer>().enabled=true;
flag=true;}
else if(unit!=num&&flag)
{GetComponent<SpriteRenderer>().enabled=false;
flag=false;}
yield return new WaitForSeconds(0.2f);}
}}
