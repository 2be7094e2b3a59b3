/*
 * Lowers the object by dist while the saved value is 1. flag records the shift, so it applies only
 * once, even across re-enables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SavePosition : MonoBehaviour {
Vector3 pos;
bool flag;
int unit;
public bool fix;
public string save;
public float dist;
void OnEnable () {
unit=PlayerPrefs.GetInt(save);
if(unit==1&&!flag)
{pos=gameObject.transform.localPosition;
pos.y-=dist;
gameObject.transform.localPosition=pos;
flag=true;}
// With fix, a check every 0.5 s also undoes the shift when the value returns to 0; for example,
// dist 2 takes local y from 5 to 3 and back to 5.
if(fix)StartCoroutine(SlowUpdate());
}
IEnumerator SlowUpdate() {
while(true)
{unit=PlayerPrefs.GetInt(save);
if(unit==1&&!flag)
{pos=gameObject.transform.localPosition;
pos.y-=dist;
gameObject.transform.localPosition=pos;
flag=true;}
else if(unit==0&&flag)
{pos=gameObject.transform.localPosition;
pos.y+=dist;
gameObject.transform.localPosition=pos;
flag=false;}
yield return new WaitForSeconds(0.5f);}
}
}
