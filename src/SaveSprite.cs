/*
 * Sets the SpriteRenderer sprite to _sprite[saved value] on enable; with always, it applies it
 * again every 0.5 s. The value must be a valid index.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class SaveSprite : MonoBehaviour {
public string save;
int unit;
public bool always;
public Sprite[] _sprite=new Sprite[0];
void OnEnable () {
unit=PlayerPrefs.GetInt(save);
GetComponent<SpriteRenderer>().sprite=_sprite[unit];
if(always)StartCoroutine(SlowUpdate());
}
IEnumerator SlowUpdate() {
while(true)
{unit=PlayerPrefs.GetInt(save);
GetComponent<SpriteRenderer>().sprite=_sprite[unit];
yield return new WaitForSeconds(0.5f);}
}
}
