/*
 * Plays the attached ParticleSystem in a short burst: Begin starts emission and a coroutine stops
 * it 0.1 s later. Start must have run before Begin so the system reference is set.
 */
using UnityEngine;
using System.Collections;

public class ParticlesTimer: MonoBehaviour {

	ParticleSystem particles;
	
	//=========================================================
	void Start () {

		particles = GetComponent<ParticleSystem>();
	}

	//=========================================================
	public void Begin() {
			
			particles.Play();
			StartCoroutine(Timer());

	}

	//=========================================================
	IEnumerator Timer() {

		// Scaled time, so a slowed or paused game stretches or holds the burst.
		yield return new WaitForSeconds(0.1f);
		particles.Stop();
	}



}
