/*
 * Shows the saved integer under _name in the Text and refreshes it every 0.5 s while active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class ShowScript : MonoBehaviour {
public string _name;
void Start () {
StartCoroutine(SlowUpdate());
}
IEnumerator SlowUpdate() {
while(true)
{GetComponent<Text>().text=PlayerPrefs.GetInt(_name).ToString();
yield return new WaitForSeconds(0.5f);}
}
}
