/*
 * Scripts a companion NPC through a chain of steps. A Joe or Amy model is chosen from the saved
 * "Color" value. Step1 walks left and fires at target[0] until that object is gone. Each later
 * step starts when a UI call to Next runs Step2 or Step3. Each stop sets flag and unit so that
 * touching the "Heros" object stops the hero, hides the buttons and shows chat[unit]. Zombie hits
 * lower health, and at zero the matching death scene is reloaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PersonScript1: MonoBehaviour {

	public GameObject hero;
	public GameObject joe;
	public GameObject amy;
	public GameObject buttons;
	public GameObject bloodPanel;
	public GameObject car1;
	public GameObject car2;
	public GameObject spawn;
	int side;
	int player;
	int health = 100;
	int unit;

	float distance;
	bool walk;
	bool flag;
	bool next;

	Animator animator;
	GameObject part;
	/// <summary>
	/// Dialogue objects indexed by unit: 0 after Step1, 1 after Step2, 2 during the final walk of
	/// Step3.
	/// </summary>
	public GameObject[] chat = new GameObject[3];

	/// <summary>
	/// Waypoints: target[0] is the object attacked in Step1, target[1] and target[2] are stops, and
	/// target[3] is the final destination.
	/// </summary>
	public GameObject[] target = new GameObject[4];

	//=====================================================
	void Start () {

		// 1 spawns the joe prefab; any other value, including an unset key, spawns amy.
		player = PlayerPrefs.GetInt ("Color");
		if (player == 1) {

			part = Instantiate (joe);
			part.transform.parent = transform;
			part.transform.position = transform.position;
			animator = part.GetComponent<Animator> ();

		} else {

			part = Instantiate (amy);
			part.transform.parent = transform;
			part.transform.position = transform.position;
			animator = part.GetComponent<Animator> ();

		}

		// Flip only mirrors the sprite; side = -1 is what makes Update move it left.
		Flip ();
		side = -1;
		walk = true;
		animator.SetBool ("Ground", true);
		animator.SetBool ("Walk", true);
		StartCoroutine(Step1());
	}

	//=========================================================
	void OnTriggerEnter2D(Collider2D otherCollider) {

		ShotZombie enemy = otherCollider.GetComponent<ShotZombie>();

		if(enemy != null) {

			health -= enemy.damage;

			// Time is slowed to 0.2, so the 0.5 s wait in Dead lasts about 2.5 real seconds before
			// the scene reloads.
			if(health <= 0) {

				buttons.SetActive(false);
				bloodPanel.SetActive(true);
				part.GetComponent<WeaponPerson>().Dead();
				animator.SetBool("Set",true);
				Time.timeScale = 0.2f;
				StartCoroutine(Dead());
			}
		}
	}

	//===========================================
	void OnTriggerStay2D(Collider2D collider){

		// flag makes the dialogue open once per stop; it is cleared here and set again only by the
		// next step.
		if(collider.gameObject.tag == "Heros" && flag) {

			hero.GetComponent<CharController>().Move(0);
			buttons.SetActive(false);
			chat[unit].SetActive(true);
			flag = false;
		}
	}

	//===========================================
	void Update () {
		if (walk) {

			transform.Translate (3 * side * Time.deltaTime, 0, 0);
			
		}
	}

	//=====================================================
	public void Next() {

		// The first call runs Step2 and sets next, so every later call runs Step3.
		if(!next) {

			StartCoroutine(Step2());

		} else{

			StartCoroutine(Step3());
		}

	}

	//========================================================
	IEnumerator Step1() {

		// A destroyed target compares equal to null in Unity, which ends the loop once the object
		// is destroyed.
		while(target[0] != null) {

			distance = Vector3.Distance(transform.position, target[0].transform.position);

			// Within 3 units it fires three shots 0.1 s apart in the facing direction given by the
			// sign of localScale.x.
			if(distance < 3) {

				for(int i = 0;i < 3; i++) {
				
					part.GetComponent<WeaponPerson>().Attack(transform.localScale.x);
					yield return new WaitForSeconds(0.1f);
		 		}
				
			}

		yield return new WaitForSeconds(0.1f);

		}

		animator.SetBool("Walk",false);
		walk = false;
		flag = true;
		unit = 0;
	}

	//===========================================
	IEnumerator Step2() {
	
		next = true;
		// side = 1 reverses travel; Flip turns the sprite to match.
		Flip ();
		side = 1;
		animator.SetBool("Walk",true);
		walk = true;

		while(true) {

			distance = Vector3.Distance(transform.position, target[1].transform.position);

			if(distance < 1) {
			
				Flip();
				animator.SetBool("Walk",false);
				walk = false;
				flag = true;
				unit = 1;
				break;
			}

			yield return new WaitForSeconds(0.1f);
		}
	}

	//=========================================================
	IEnumerator Step3(){

		// side is still 1 from Step2, so this only turns the sprite back to face the direction of
		// travel.
		Flip ();
		animator.SetBool ("Walk", true);
		walk = true;
		
		while(true) {
			
			distance = Vector3.Distance(transform.position, target[2].transform.position);
			
			if(distance < 1) {
				
				Flip();
				animator.SetBool("Walk",false);
				walk = false;

				// player 0 (the amy model) drives car1; any other value drives car2.
				if(player == 0){

					car1.GetComponent<HingeJoint2D>().useMotor = true;

				} else {
				
					car2.GetComponent<HingeJoint2D>().useMotor = true;
				}

				part.GetComponent<WeaponPerson>().Repair();
				break;
			}
			
			yield return new WaitForSeconds(0.1f);
		}

		spawn.SetActive(true);
		// After the spawner is switched on, the companion waits 105 s of scaled time before moving
		// again.
		yield return new WaitForSeconds(105);
		part.GetComponent<WeaponPerson>().State();

		for(int i = 0;i <3; i++) {
			
			part.GetComponent<WeaponPerson>().Attack(transform.localScale.x);
			yield return new WaitForSeconds(0.1f);
		}

		if(player == 0){
			// JointMotor2D is a struct, so it is changed on a copy and assigned back for the new
			// speed to take effect.
			JointMotor2D motor = car1.GetComponent<HingeJoint2D>().motor;
			motor.motorSpeed = 100;
			car1.GetComponent<HingeJoint2D>().motor = motor;

		} else{

			JointMotor2D motor = car2.GetComponent<HingeJoint2D>().motor;
			motor.motorSpeed = 100;
			car2.GetComponent<HingeJoint2D>().motor = motor;
		}

		// Faces target[3]: if it lies to the right, side stays 1 and the sprite flips; otherwise
		// side becomes -1 with the sprite already facing left.
		if(transform.position.x < target[3].transform.position.x) {

			Flip();
			
		} else {

			side = -1;
		}

		animator.SetBool("Walk",true);
		walk = true;
		flag = true;
		unit = 2;

		for(int i = 0;i <3; i++) {
			
			part.GetComponent<WeaponPerson>().Attack(transform.localScale.x);
			yield return new WaitForSeconds(0.1f);
		}

		while(true) {
			
			distance = Vector3.Distance(transform.position, target[3].transform.position);
			
			// Stops at 2.1 units, a wider margin than the 1-unit stops.
			if(distance < 2.1f) {
				
				walk = false;
				animator.SetBool("Walk",false);
				break;
			}
			
			yield return new WaitForSeconds(0.1f);
		}
}

	//==============================
	IEnumerator Dead() {

		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;

		// player 0 reloads "Joe"; any other value reloads "Amy".
		if(player == 0){

			SceneManager.LoadScene("Joe");

		} else {

			SceneManager.LoadScene("Amy");
		}
	}

	//===========================================
	void Flip() {
		
		Vector3 scale = transform.localScale;
		scale.x *= -1;	
		transform.localScale = scale;
	}
}
