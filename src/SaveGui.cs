/*
 * Sets the Image sprite to _sprite[saved value] and refreshes it on every OnGUI call; the saved
 * value must be a valid index.
 */
using UnityEngine;
using UnityEngine.UI;
public class SaveGui : MonoBehaviour {
public string save;
int unit;
public Sprite[] _sprite=new Sprite[0];
void Awake () {
unit=PlayerPrefs.GetInt(save);
GetComponent<Image>().sprite=_sprite[unit];
}
void OnGUI () {
unit=PlayerPrefs.GetInt(save);
GetComponent<Image>().sprite=_sprite[unit];
}
}
