using UnityEngine;
using System.Collections;

public class ParticlesBlood : MonoBehaviour {

	Color isColor;
	PoolBlood blood;
	float scale;

	//=================================================
	void Start () {
	
		scale = Random.Range(0.2f,0.6f);
		isColor = GetComponent<SpriteRenderer>().color;
		blood = GetComponentInParent<PoolBlood>();
	}

	//=========================================================
	public void OnEnable () {

		StartCoroutine(Rate());
	}

	//=========================================================
	void Update () {

		isColor.a = Mathf.Clamp(isColor.a - 0.03f,0,1);
		GetComponent<SpriteRenderer>().color = isColor;
		transform.localScale = new Vector2(transform.localScale.x + 0.04f, transform.localScale.y + 0.04f);
	}

	//=========================================================
	IEnumerator Rate() {

		yield return new WaitForSeconds(0.6f);

		transform.localScale = new Vector2(scale,scale);
		isColor.a = 1;
		GetComponent<SpriteRenderer>().color = isColor;
		blood.Replace(gameObject);
	}
}
