/*
 * Shows one help tip per enable, taken from the stored "Help" index, then advances that index so
 * the next enable shows the next tip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HelpScript : MonoBehaviour
{
	bool flag;
	public GameObject text;
	public GameObject icon;
	public Sprite[] _icon = new Sprite[0];
	public string[] txtEn = new string[0];
	public string[] txtRu = new string[0];

	void OnEnable ()
	{
		// The stored index must be below the lengths of both text arrays and _icon.
		int unit = PlayerPrefs.GetInt ("Help");
		if (PlayerPrefs.GetInt ("Lang") == 0) {
			text.GetComponent<Text> ().text = txtEn [unit];
		} else {
			text.GetComponent<Text> ().text = txtRu [unit];
		}
		icon.GetComponent<Image> ().sprite = _icon [unit];
		icon.GetComponent<Image> ().SetNativeSize ();
		// flag is set only after the first automatic hide, so later enables stay visible until
		// something else hides them.
		if (!flag) {
			StartCoroutine (SlowUpdate ());
		}
		unit++;
		// Wraps after the last icon: with 4 icons, index 3 is followed by 0.
		if(unit == _icon.Length)
		{
			unit = 0;
		}
		PlayerPrefs.SetInt ("Help", unit);
	}

	IEnumerator SlowUpdate ()
	{
		yield return new WaitForSeconds (2);
		flag = true;
		gameObject.SetActive (false);
	}
}
