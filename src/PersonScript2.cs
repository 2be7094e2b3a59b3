/*
 * Scripts a companion that waits until Next is called, then walks left to target[0], repairs, and
 * after a 6 s pause turns on the spawner. After a further 125 s it fires and walks to target[1].
 * Joe or Amy is chosen from the saved "Color" value. Zombie hits are counted against 100 health,
 * and reaching zero reloads the matching death scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PersonScript2: MonoBehaviour {

	public GameObject hero;
	public GameObject chat;

	public GameObject joe;
	public GameObject amy;
	public GameObject buttons;
	public GameObject bloodPanel;
	public GameObject spawn;
	int side;
	int player;
	int health = 100;

	float distance;
	bool walk;
	bool flag;

	Animator animator;
	GameObject part;

	public GameObject[] target = new GameObject[2];
	
	//=====================================================
	void Start () {
		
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

		// side = -1 sets leftward travel for later walks; the companion stands still because walk
		// stays false until Step1.
		side = -1;
		Flip ();
		animator.SetBool ("Ground", true);
		animator.SetBool ("Walk", false);
	}

	//========================================================
	void OnTriggerEnter2D(Collider2D otherCollider) {
		
		ShotZombie enemy = otherCollider.GetComponent<ShotZombie>();
		
		if(enemy != null) {
			
			health -= enemy.damage;
			
			// With the time scale at 0.2, the 0.5 s wait in Dead lasts about 2.5 real seconds.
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

	void OnTriggerStay2D(Collider2D collider){
		
		// flag is set only for the final walk, so the dialogue opens once, when the hero touches
		// the companion during or after it.
		if(collider.gameObject.tag == "Heros" && flag) {
			
			hero.GetComponent<CharController>().Move(0);
			buttons.SetActive(false);
			chat.SetActive(true);
			flag = false;
		}
	}
	
	//===========================================
	void Update () {
		if (walk) {
			
			transform.Translate (3 * side * Time.deltaTime, 0, 0);
			
		}
	}

	//===========================================
	public void Next() {
		
		StartCoroutine(Step1());
		
	}

	//==============================
	IEnumerator Step1() {

		animator.SetBool("Walk",true);
		walk = true;

		while(true) {
			
			distance = Vector3.Distance(transform.position, target[0].transform.position);
			
			if(distance < 1) {
				
				animator.SetBool("Walk",false);
				walk = false;
				Flip();
				part.GetComponent<WeaponPerson>().Repair();
				break;
			}
			
			yield return new WaitForSeconds(0.1f);
		}

		// Both waits count scaled time, so pausing the game also pauses this countdown.
		yield return new WaitForSeconds(6);
		spawn.SetActive(true);
		yield return new WaitForSeconds(125);
	
		part.GetComponent<WeaponPerson>().State();

		for(int i = 0;i <3; i++) {
			
			part.GetComponent<WeaponPerson>().Attack(transform.localScale.x);
			yield return new WaitForSeconds(0.1f);
		}

		// If target[1] is to the right, only side changes, since the sprite was already flipped at
		// target[0]; otherwise the sprite flips and side stays -1.
		if(transform.position.x < target[1].transform.position.x) {

			side = 1;
			
		} else {
			
			Flip();
		}

		animator.SetBool("Walk",true);
		walk = true;
		flag = true;

		for(int i = 0;i <3; i++) {
			
			part.GetComponent<WeaponPerson>().Attack(transform.localScale.x);
			yield return new WaitForSeconds(0.1f);
		}

		while(true) {
			
			distance = Vector3.Distance(transform.position, target[1].transform.position);
			
			// The stop radius of 2.1 units is wider than the 1-unit arrival check used at
			// target[0].
			if(distance < 2.1f) {
				
				walk = false;
				animator.SetBool("Walk",false);
				break;
			}
			
			yield return new WaitForSeconds(0.1f);
		}
	}

	//==============================
	void Flip() {
		
		Vector3 scale = transform.localScale;
		scale.x *= -1;	
		transform.localScale = scale;
	}

	//==============================
	IEnumerator Dead() {
		
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;
		
		if(player == 0){
			
			SceneManager.LoadScene("Joe");
			
		} else {
			
			SceneManager.LoadScene("Amy");
		}
	}
}
