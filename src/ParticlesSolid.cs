/*
 * Pooled solid-material fragment that flies sideways and steadily up while fading and growing,
 * then after 0.6 s resets to a scale of 0.6 and returns to the PoolSolid found on a parent. Unlike
 * the dust and soft particles it has no gravity term.
 */
using UnityEngine;
using System.Collections;

public class ParticlesSolid : MonoBehaviour {

	int side;
	float speedX;
	float speedY;
	float move;
	Color color;
	PoolSolid set;

	//=================================================
	void Start () {
	
		move = 4;
		color = GetComponent<SpriteRenderer>().color;
		speedX = Random.Range(-2f,0.1f);
		speedY = Random.Range(0.1f,2f);
		set = GetComponentInParent<PoolSolid>();

	}

	//=========================================================
	public void OnEnable() {

		// Sign of the sideways motion, taken from CarScript.direction each time the fragment is
		// reused.
		side = CarScript.direction;
		StartCoroutine(Rate());
	}

	//=========================================================
	void Update () {
	
		color.a = Mathf.Clamp (color.a - 0.025f, 0, 1);
		GetComponent<SpriteRenderer>().color = color;
		transform.localScale = new Vector2(transform.localScale.x + 0.02f,transform.localScale.y + 0.02f);
		transform.Translate(speedX * move * side * Time.deltaTime, speedY * Time.deltaTime,0);
		// move loses 0.2 per frame, so sideways motion ends after 20 frames, about 0.33 s at 60
		// fps.
		move = Mathf.Clamp(move - 0.2f,0,100);
	}

	//=========================================================
	IEnumerator Rate() {

		yield return new WaitForSeconds(0.6f);
		
		color.a = 1;
		GetComponent<SpriteRenderer>().color = color;
		transform.localScale = new Vector2(0.6f,0.6f);
		move = 4;
		set.Replace(gameObject);
	}
}
