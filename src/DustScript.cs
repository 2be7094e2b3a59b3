/*
 * A dust puff that loses _color alpha and grows by scale each physics step, and destroys itself
 * 0.6 seconds after Start.
 */
using UnityEngine;

public class DustScript : MonoBehaviour
{
	float _move;
	Color color;
	public float scale=0.1f;
	public float _color=0.07f;

	void Start()
	{
		color = GetComponent<SpriteRenderer> ().color;
		Destroy (gameObject,0.6f);
	}

	void FixedUpdate()
	{
		// Clamp keeps alpha from going below zero; at the default 0.07 per step it reaches zero
		// after about 15 steps.
		color.a = Mathf.Clamp(color.a - _color, 0.0f, 1.0f);
		GetComponent<SpriteRenderer> ().color = color;
		transform.localScale = new Vector2 (transform.localScale.x + scale, transform.localScale.y + scale);
	}
}
