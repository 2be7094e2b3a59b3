/*
 * At start, picks the Text from txt by the saved "Lang" index; TxtEn sets the given text only when
 * "Lang" is 0, TxtRu only when it is 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class SaveLang : MonoBehaviour {
public string[] txt=new string[2];
void Start () {
GetComponent<Text>().text=txt[PlayerPrefs.GetInt("Lang")];
}
public void TxtEn (string _txt) {
if(PlayerPrefs.GetInt("Lang")==0)GetComponent<Text>().text=_txt;
}
public void TxtRu (string _txt) {
if(PlayerPrefs.GetInt("Lang")==1)GetComponent<Text>().text=_txt;
}
}
