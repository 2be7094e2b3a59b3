/*
 * Waits timer seconds after each enable, then turns on every object in act and turns off every
 * object in deact. Afterwards it destroys its own object when dest is set, or only deactivates it
 * otherwise.
 */
using UnityEngine;
using System.Collections;

public class DeactScript : MonoBehaviour
{
	public bool dest=true;
	public float timer=3f;
	public GameObject[] act = new GameObject[0];
	public GameObject[] deact = new GameObject[0];

	void OnEnable()
	{
		StartCoroutine (Rate ());
	}

	IEnumerator Rate ()
	{
		yield return new WaitForSeconds (timer);
		for (int i = 0; i < act.Length; i++) {
			act [i].SetActive (true);
		}
		for (int i = 0; i < deact.Length; i++) {
			deact [i].SetActive (false);
		}
		if (dest) {
			Destroy (gameObject);
		} else {
			gameObject.SetActive (false);
		}
	}
}
