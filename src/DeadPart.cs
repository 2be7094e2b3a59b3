/*
 * Half a second after creation, moves its object to physics layer 10.
 */
using UnityEngine;
using System.Collections;

public class DeadPart : MonoBehaviour
{
	void Awake ()
	{
		StartCoroutine (Rate ());
	}

	IEnumerator Rate ()
	{
		yield return new WaitForSeconds (0.5f);
		gameObject.layer = 10;
	}
}
