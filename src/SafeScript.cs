/*
 * Shows the saved "Safe1" value added to itself in the Text.
 */
using UnityEngine;
using UnityEngine.UI;
public class SafeScript : MonoBehaviour {
void Start () {
GetComponent<Text>().text=(PlayerPrefs.GetInt("Safe1")+PlayerPrefs.GetInt("Safe1")).ToString();
}
}
