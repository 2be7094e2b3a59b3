/*
 * Knocks the item loose when a ShotScript or ShotWeapon trigger enters it. The item gets a random
 * tilt between -90 and 90 degrees, is drawn at sorting order 10 and moves to layer 10. It then
 * becomes a solid collider under gravity.
 */
using UnityEngine;

public class FoodScript : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D collider)
	{
		ShotScript shot = collider.gameObject.GetComponent<ShotScript> ();
		if (shot != null) {
			transform.rotation = Quaternion.Euler (0, 0, Random.Range (-90, 90));
			GetComponent<SpriteRenderer> ().sortingOrder = 10;
			gameObject.layer = 10;
			GetComponent<Collider2D> ().isTrigger = false;
			GetComponent<Rigidbody2D> ().gravityScale = 1;
		}
		// A collider carrying both components runs the same changes twice, which only picks a new
		// random angle.
		ShotWeapon weapon = collider.gameObject.GetComponent<ShotWeapon> ();
		if (weapon != null) {
			transform.rotation = Quaternion.Euler (0, 0, Random.Range (-90, 90));
			GetComponent<SpriteRenderer> ().sortingOrder = 10;
			gameObject.layer = 10;
			GetComponent<Collider2D> ().isTrigger = false;
			GetComponent<Rigidbody2D> ().gravityScale = 1;
		}
	}
}
