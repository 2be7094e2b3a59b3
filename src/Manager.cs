/*
 * Copies inspector audio clips into static fields so other scripts, such as DeadZombie, can read
 * them. When hero is set and the stored "Color" differs from _hero, it destroys its object. On
 * Awake it writes the paired save keys and values, and on Start it activates the act objects.
 */
using UnityEngine;

public class Manager : MonoBehaviour
{
	public bool hero;
	public int _hero;
	public static AudioClip knock;
	public static AudioClip tree;
	public static AudioClip hit;
	public static AudioClip car;
	public AudioClip _knock;
	public AudioClip _tree;
	public AudioClip _hit;
	public AudioClip _car;
	public GameObject[] act = new GameObject[0];
	public string[] save = new string[0];
	public int[] unit = new int[0];

	void Awake()
	{
		knock = _knock;
		tree = _tree;
		hit = _hit;
		car = _car;
		if (hero && PlayerPrefs.GetInt ("Color") != _hero) {
			Destroy (gameObject);
		}
		// The loop still runs after Destroy, since Destroy takes effect later in the frame. unit
		// needs at least as many entries as save.
		for (int i = 0; i < save.Length; i++) {
			PlayerPrefs.SetInt (save [i], unit [i]);
		}
	}

	void Start()
	{
		for (int i = 0; i < act.Length; i++) {
			act [i].SetActive (true);
		}
	}
}
