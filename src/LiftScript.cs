/*
 * Runs a one-shot lift. On the first entry of an object tagged "Lift", it enables its sound and
 * doo, activates, deactivates and destroys the listed objects, and starts moving. It moves itself,
 * and hero when _hero is set, along Y until it passes distance. It then switches doo and the sound
 * off and removes this component.
 */
using UnityEngine;
using System.Collections;

public class LiftScript : MonoBehaviour
{
	public bool _rot;
	public bool _hero;
	public GameObject hero;
	public GameObject doo;
	bool flag;
	public GameObject[] rot = new GameObject[0];
	public float speed=1f;
	public int direction=1;
	public float distance=1f;
	public GameObject[] act = new GameObject[0];
	public GameObject[] deact = new GameObject[0];
	public GameObject[] dest = new GameObject[0];

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.gameObject.tag == "Lift" && !flag) {
			// flag stops later Lift contacts from restarting the sequence.
			flag = true;
			if (GetComponent<AudioSource> () != null) {
				GetComponent<AudioSource> ().enabled = true;
			}
			if (doo != null) {
				doo.SetActive (true);
			}
			for (int i = 0; i < act.Length; i++) {
				act [i].SetActive (true);
			}
			for (int i = 0; i < deact.Length; i++) {
				deact [i].SetActive (false);
			}
			for (int i = 0; i < dest.Length; i++) {
				Destroy (dest [i]);
			}
			StartCoroutine (SlowUpdate ());
		}
	}

	IEnumerator SlowUpdate ()
	{
		// Multiplying by direction lets one test serve both ways: with direction -1 and distance
		// 2, the lift moves down until localPosition.y reaches -2.
		while (transform.localPosition.y * direction < distance) {
			// Each pass moves speed times the frame's deltaTime, and the loop waits at least 0.01
			// seconds between passes.
			transform.Translate (0, speed * direction * Time.deltaTime, 0);
			if (_hero) {
				hero.transform.Translate (0, speed * direction * Time.deltaTime, 0);
			}
			if (_rot) {
				// When _rot is set, rot needs at least two entries; both spin at 250 degrees per
				// second.
				rot [0].transform.Rotate (Vector3.forward * Time.deltaTime * 250);
				rot [1].transform.Rotate (Vector3.forward * Time.deltaTime * 250);
			}
			yield return new WaitForSeconds (0.01f);
		}
		if (doo != null) {
			doo.SetActive (false);
		}
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().enabled = false;
		}
		// Destroy(this) removes only this component and leaves the lift object in place.
		Destroy (this);
	}
}
