/*
 * Tracks hit points and, on death, plays the kill sound and optionally pays a stage-scaled reward.
 * It then spawns prefab and blood, toggles the act and deact objects and destroys itself. Shots
 * deal their own damage value, and anything tagged "Car" deals 500, whether it touches as a
 * trigger or as a solid collision.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour
{
	public bool prize;
	public int health=100;
	public AudioClip kill;
	public Transform prefab;
	public Transform blood;
	public GameObject[] act = new GameObject[0];
	public GameObject[] deact = new GameObject[0];

	public void Damage(int damageCount)
	{
		health -= damageCount;
		// The second test makes the death steps run only on the hit that crosses from above zero
		// to zero or below. Health 30 hit for 50 becomes -20 with 30 before, so the steps run; a
		// later hit would find the earlier value already at or below zero.
		if (health <= 0 && health + damageCount > 0) {
			if (kill != null) {
				AudioSource.PlayClipAtPoint (kill, transform.position);
			}
			if (prize) {
				int stage = PlayerPrefs.GetInt ("Stage");
				int unit = PlayerPrefs.GetInt ("Unit");
				// The reward grows with the stored stage: on stage 3 this adds 150 to "Unit".
				PlayerPrefs.SetInt ("Unit", unit + 50 * stage);
			}
			if (prefab != null) {
				Instantiate (prefab, transform.position, transform.rotation);
			}
			if (blood != null) {
				Instantiate (blood).position = transform.position;
			}
			for (int i = 0; i < act.Length; i++) {
				act [i].SetActive (true);
			}
			for (int i = 0; i < deact.Length; i++) {
				deact [i].SetActive (false);
			}
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		ShotScript shot = collider.gameObject.GetComponent<ShotScript>();
		if (shot != null) {
			Damage (shot.damage);
		}
		ShotWeapon weapon = collider.gameObject.GetComponent<ShotWeapon>();
		if (weapon != null) {
			Damage (weapon.damage);
		}
		if (collider.gameObject.tag == "Car") {
			Damage (500);
		}
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		if (collision.gameObject.tag == "Car") {
			Damage (500);
		}
	}
}
