/*
 * Pooled debris sprite that fades and grows for 0.6 s, then resets its scale, alpha and colour and
 * hands itself back to the PoolDebris found on a parent.
 */
using UnityEngine;
using System.Collections;

public class ParticlesDebris : MonoBehaviour {

	Color color;
	PoolDebris debris;
	float scale;

	//=================================================
	void Start () {

		// Random reset size between 0.2 and 0.6, picked once in Start and applied each time Rate
		// returns the object.
		scale = Random.Range(0.2f,0.6f);
		color = GetComponent<SpriteRenderer>().color;
		debris = GetComponentInParent<PoolDebris>();
	}

	//=========================================================
	public void OnEnable () {

		StartCoroutine(Rate());
	}

	//=========================================================
	void Update () {

		// With 0.03 alpha per frame, the sprite is fully clear after 34 frames, about 0.57 s at 60
		// fps.
		color.a = Mathf.Clamp(color.a - 0.03f,0,1);
		GetComponent<SpriteRenderer>().color = color;
		transform.localScale = new Vector2(transform.localScale.x + 0.04f, transform.localScale.y + 0.04f);
	}

	//=========================================================
	IEnumerator Rate() {

		yield return new WaitForSeconds(0.6f);

		transform.localScale = new Vector2(scale,scale);
		color.a = 1;
		GetComponent<SpriteRenderer>().color = color;
		debris.Replace(gameObject);
	}
}
