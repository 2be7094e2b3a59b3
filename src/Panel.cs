/*
 * Toggles an Animator bool named "panel" on each call to Set, playing the attached AudioSource
 * every time, so one button opens and closes the panel.
 */
using UnityEngine;

public class Panel : MonoBehaviour {

	Animator animator;
	bool flag = false; 

	//============================================
	void Start () {
	
		animator = gameObject.GetComponent<Animator>();
	}

	//============================================
	public void Set() {

		GetComponent<AudioSource>().Play();

		if(!flag) {
		
			animator.SetBool("panel",true);
			flag = true;

		} else {
		
			animator.SetBool("panel",false);
			flag = false;
		}
	
	}
}
