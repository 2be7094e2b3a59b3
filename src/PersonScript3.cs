/*
 * Walks a character in +x at 3 units per second until it is within 1 unit of the check object,
 * then turns and stands still. The component disables itself in Awake, so none of this runs until
 * another script enables it.
 */
using UnityEngine;

public class PersonScript3 : MonoBehaviour {

	public GameObject check;
	Animator animator;
	bool walk;
	bool flag;
	float distance;

	void Awake () {

		animator = GetComponent<Animator>();
		animator.SetBool("Ground",true);

		// Start, Update and FixedUpdate run only once the component is enabled, and Start runs on
		// the first enable.
		enabled = false;
	}
	
	void Start () {
		
		animator.SetBool("Walk",true);
		Flip();
		walk = true;
	}
	
	void FixedUpdate () {

		distance = Vector3.Distance(transform.position, check.transform.position);
		
		// flag keeps the stop from repeating, so the character flips only once.
		if(!flag && distance < 1) {

			flag = true;
			Flip();
			walk = false;
			animator.SetBool("Walk",false);
		}
	}

	void Update () {

		if (walk) {

						transform.Translate (3f * Time.deltaTime, 0, 0);
				}
	}

	//===========================================
	void Flip() {
		
		Vector3 scale = transform.localScale;
		scale.x *= -1;	
		transform.localScale = scale;
	}
}
