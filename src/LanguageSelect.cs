/*
 * Saves the chosen language index to "Lang", then shows txt and hides the selector.
 */
using UnityEngine;

public class LanguageSelect : MonoBehaviour
{
	public GameObject txt;

	public void Language (int unit)
	{
		PlayerPrefs.SetInt ("Lang", unit);
		txt.SetActive(true);
		gameObject.SetActive (false);
	}
}
