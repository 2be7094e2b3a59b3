/*
 * Hides the object once the saved value differs from num. With fix it checks again each physics
 * step; otherwise the component removes itself after Awake.
 */
using UnityEngine;
public class SaveDestFixed : MonoBehaviour {
public string save;
public int num;
public bool fix=true;
void Awake () {
if(num!=PlayerPrefs.GetInt(save))gameObject.SetActive(false);
if(fix==false)Destroy(this);
}
void FixedUpdate () {
if(fix&&num!=PlayerPrefs.GetInt(save))gameObject.SetActive(false);
}
}
