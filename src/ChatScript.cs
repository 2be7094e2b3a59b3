/*
 * Steps through a two-speaker dialogue, showing one line per Next call and alternating between the
 * hero's text box and the other speaker's. The stored "Lang" value picks the array: 0 selects
 * txten and any other value selects txtru. OnEnable hides but, calls Move(0) on the heros
 * CharController and restarts from line zero. After the last line, add is shown; without add, but
 * returns and the dialogue hides itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChatScript : MonoBehaviour
{
	public GameObject heros;
	public GameObject but;
	public bool first;
	public GameObject person;
	public GameObject hero;
	public GameObject txtperson;
	public GameObject txthero;
	public GameObject add;
	public string[] txten = new string[0];
	public string[] txtru = new string[0];
	int num;
	int unit;

	void OnEnable ()
	{
		but.SetActive (false);
		if (heros != null) {
			heros.GetComponent<CharController> ().Move (0);
		}
		num = 0;
		Next ();
	}

	public void Next ()
	{
		if (num > txten.Length)
		{
			but.SetActive (true);
			gameObject.SetActive (false);
		}
		// num reaches txten.Length once every line has been shown. txtru is read with the same
		// num, so it needs at least as many entries as txten.
		if (num == txten.Length) {
			if (add != null) {
				hero.SetActive (false);
				person.SetActive (false);
				add.SetActive (true);
			} else {
				but.SetActive (true);
				gameObject.SetActive (false);
			}
		} else {
			unit = PlayerPrefs.GetInt ("Lang");
			// first picks the speaker and flips on every line, so with first true and three lines
			// the order is hero, other speaker, hero.
			if (first) {
				person.SetActive (false);
				hero.SetActive (true);
				if (unit == 0) {
					txthero.GetComponent<Text> ().text = txten [num];
				} else {
					txthero.GetComponent<Text> ().text = txtru [num];

				}
				first = false;
			} else {
				hero.SetActive (false);
				person.SetActive (true);
				if (unit == 0) {
					txtperson.GetComponent<Text> ().text = txten [num];
				} else {
					txtperson.GetComponent<Text> ().text = txtru [num];
				
				}
				first = true;
			}
			num++;
		}
	}
}
