/*
 * Stores a boosted engine force in PlayerPrefs based on the "SetPart1" level. Once Smoke is
 * called, it polls CarScript.direction every 0.04 seconds, starting particles when it is nonzero
 * and stopping them when it is zero.
 */
using UnityEngine;
using System.Collections;

public class EngineScript : MonoBehaviour
{
	public int force=100;
	bool flag;
	public ParticleSystem particles;
	int unit;

	void Awake()
	{
		int set = PlayerPrefs.GetInt ("SetPart1");
		// With the default force of 100, level 1 stores 120 and level 2 stores 140; any other
		// level leaves "Force" unchanged.
		if (set == 1) {
			PlayerPrefs.SetFloat ("Force", force * 1.2f);
		} else if (set == 2) {
			PlayerPrefs.SetFloat ("Force", force * 1.4f);
		}
	}

	public void Smoke ()
	{
		StartCoroutine (SlowUpdate ());
	}

	IEnumerator SlowUpdate ()
	{
		while (true) {
			yield return new WaitForSeconds (0.04f);
			unit = CarScript.direction;
			// flag records whether particles are playing, so Play and Stop are called only when
			// the state changes.
			if (unit != 0 && !flag) {
				flag = true;
				particles.Play ();
			} else if (unit == 0 && flag) {
				flag = false;
				particles.Stop ();
			}
		}
	}
}
