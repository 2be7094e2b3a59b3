/*
 * Pooled flame sprite that fades faster than the other particles and grows, then after 0.6 s
 * resets to full alpha and a scale of 0.6 and returns to the Poolbox found on a parent.
 */
using UnityEngine;
using System.Collections;

public class ParticlesFlame : MonoBehaviour {

	Color color;
	Poolbox pack;
	public int side =1;

	//=================================================
	void Start () {
	
		color = GetComponent<SpriteRenderer>().color;
		pack = GetComponentInParent<Poolbox>();
	}

	//=========================================================
	public void OnEnable () {

		StartCoroutine(Rate());
	}

	//=========================================================
	void Update () {

		// 0.04 alpha per frame clears the sprite after 25 frames, about 0.42 s at 60 fps, well
		// before the 0.6 s return.
		color.a = Mathf.Clamp(color.a - 0.04f,0,1);
		GetComponent<SpriteRenderer>().color = color;
		transform.localScale = new Vector2(transform.localScale.x + 0.05f, transform.localScale.y + 0.05f);
	}

	//=========================================================
	IEnumerator Rate() {

		yield return new WaitForSeconds(0.6f);

		color.a = 1;
		GetComponent<SpriteRenderer>().color = color;
		transform.localScale = new Vector2(0.6f,0.6f);
		pack.Replace(gameObject);
	}
}
