/*
 * Pooled soft-material particle that arcs sideways and up while it fades and grows, then resets
 * and goes back to the PoolSoft found on a parent after 0.6 s. Its horizontal sign comes from
 * CarScript.direction when it is enabled.
 */
using UnityEngine;
using System.Collections;

public class ParticlesSoft : MonoBehaviour {

	int side;
	float speedX;
	float speedY;
	float gravity;
	float move;
	Color color;
	PoolSoft set;

	//=================================================
	void Start () {
	
		gravity = 0.02f;
		move = 4;
		color = GetComponent<SpriteRenderer>().color;
		speedX = Random.Range(-2f,0.1f);
		speedY = Random.Range(0.1f,2f);
		set = GetComponentInParent<PoolSoft>();

	}

	//=========================================================
	public void OnEnable() {

		// Sampled on each activation, so a reused particle moves according to the direction at the
		// moment it spawns.
		side = CarScript.direction;
		StartCoroutine(Rate());
	}

	//=========================================================
	void Update () {
	
		color.a = Mathf.Clamp (color.a - 0.02f, 0, 1);
		GetComponent<SpriteRenderer>().color = color;
		transform.localScale = new Vector2(transform.localScale.x + 0.02f,transform.localScale.y + 0.02f);
		transform.Translate(speedX * move * side * Time.deltaTime, (speedY - gravity) * Time.deltaTime,0);
		// Multiplying by 1.2 each frame makes gravity grow geometrically, so upward speed turns to
		// a fall within a few dozen frames.
		gravity *= 1.2f;
		// Sideways drift fades out as move loses 0.1 per frame, reaching 0 after 40 frames.
		move = Mathf.Clamp(move - 0.1f,0,100);
	}

	//=========================================================
	IEnumerator Rate() {

		yield return new WaitForSeconds(0.6f);
		
		color.a = 1;
		GetComponent<SpriteRenderer>().color = color;
		// Scale, move and gravity go back to their starting values before the particle re-enters
		// the pool.
		transform.localScale = new Vector2(1,1);
		move = 4;
		gravity = 0.02f;
		set.Replace(gameObject);
	}
}
