/*
 * Shows the rescued count, the saved "Safe1" and "Safe2" values added, in the Text.
 */
using UnityEngine;
using UnityEngine.UI;
public class SafeScript : MonoBehaviour {
void Start () {
GetComponent<Text>().text=(PlayerPrefs.GetInt("Safe1")+PlayerPrefs.GetInt("Safe2")).ToString();
}
}
