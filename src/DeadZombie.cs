/*
 * Handles a dead zombie body. After half a second it moves to layer 10, and it turns shots that
 * enter it into solid colliders. It plays the shared hit clip on its first collision and spawns
 * blood from the shared pool on car hits and when a joint breaks.
 */
using UnityEngine;
using System.Collections;

public class DeadZombie : MonoBehaviour
{
	PoolBlood blood;
	AudioClip knock;
	bool flag;

	void Awake ()
	{
		// Both are static fields, so PoolBlood.blood and Manager.hit must already be set when this
		// Awake runs.
		blood = PoolBlood.blood;
		knock = Manager.hit;
		StartCoroutine (Rate ());
	}

	IEnumerator Rate ()
	{
		yield return new WaitForSeconds (0.5f);
		gameObject.layer = 10;
	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		ShotScript shot = collider.gameObject.GetComponent<ShotScript> ();
		if (shot != null) {
			shot.GetComponent<BoxCollider2D> ().isTrigger = false;
		}
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		if (!flag) {
			// flag limits the knock to one play per object, at a random volume between 0.2 and 1.
			AudioSource.PlayClipAtPoint (knock, transform.position, Random.Range (0.2f, 1));
			flag = true;
		}
		if (collision.gameObject.tag == "Car") {
			blood.Add (transform.position, transform.rotation);
		}
	}

	void OnJointBreak2D ()
	{
		StartCoroutine (SlowUpdate ());
	}

	IEnumerator SlowUpdate ()
	{
		// Spawns blood four times 0.02 seconds apart, about 0.08 seconds in all.
		for (int i = 0; i < 4; i++) {
			blood.Add (transform.position, transform.rotation);
			yield return new WaitForSeconds (0.02f);
		}
	}
}
