/*
 * At start, picks the Text from txt by the saved "Lang" index; TxtEn and TxtRu both set the given
 * text directly.
 */
using UnityEngine;
using UnityEngine.UI;
public class SaveLang : MonoBehaviour {
public string[] txt=new string[2];
void Start () {
GetComponent<Text>().text=txt[PlayerPrefs.GetInt("Lang")];
}
public void TxtEn (string _txt) {
GetComponent<Text>().text=_txt;
}
public void TxtRu (string _txt) {
GetComponent<Text>().text=_txt;
}
}
