/*
 * Walks an NPC left and right at 2.5 units per second between x = 298 and x = 353. The bounds are
 * checked once a second, so it can pass a bound by up to about 2.5 units before it turns.
 */
using UnityEngine;
using System.Collections;

public class PersonArmy: MonoBehaviour {

	Animator person;
	public Animator body;
	bool flag = false;
	int side =1;

	//===================================================
	void Start () {

		person = GetComponent<Animator>();
		// Sets the idle trigger on the separate body animator while the person's own animator
		// plays the walk.
		body.SetTrigger("idle5");
		person.SetBool("Ground", true);
		person.SetBool ("Walk", true);
		StartCoroutine(SlowUpdate());
	}

	//=====================================================
	IEnumerator SlowUpdate() {
		
		while (true) {
			
			// flag is false while heading right; it turns left past 353 and back right below 298,
			// and the flag test stops a second flip while it is still outside a bound.
			if (transform.position.x > 353 && !flag) {
			
				Flip();
			
			}else if(transform.position.x < 298 && flag) {
			
				Flip();
			}
			
			yield return new WaitForSeconds(1f);
		}
	}

	//===================================================
	void Update () {

		// side supplies the direction; Flip only mirrors the sprite and reverses side.
		transform.Translate (2.5f * side * Time.deltaTime, 0, 0);
	}

	//===================================================
	void Flip() {

		flag = !flag;
		side *= -1;
		Vector3 scale = transform.localScale;
		scale.x *= -1;	
		transform.localScale = scale;
	}
}
