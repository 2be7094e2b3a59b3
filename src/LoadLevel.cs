/*
 * Ends a level when the right object reaches the trigger. It hides all zombies, plays a sound,
 * optionally slows time, writes save values and then loads the next scene. Unless the stored
 * "Second" value matches a fixed number, it first tries to show a rewarded video ad. It retries
 * while no ad is ready and loads the scene when the ad ends in any way or after 31 retries.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LoadLevel : MonoBehaviour
{
	public bool room;
	public GameObject adspanel;
	public GameObject tips;
	public AudioClip sound;
	public int scene;
	public int hero;
	public bool _hero;
	public bool time;
	public bool lift;
	float timer;
	bool flag;
	bool trigger;
	int repeat;
	public string[] save = new string[0];
	public int[] unit = new int[0];

	void Awake()
	{
		// When _hero is set, the component stays only if the stored "Color" matches hero.
		if (_hero && PlayerPrefs.GetInt ("Color") != hero) {
			Destroy (this);
		}
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		// Objects tagged Heros or Car trigger the load unless lift is set; then only objects
		// tagged Lift do. trigger lets Load run at most once from contacts.
		if (collider.gameObject.tag == "Heros" && !lift && !trigger) {
			trigger = true;
			Load ();
		} else if (collider.gameObject.tag == "Car" && !lift && !trigger) {
			trigger = true;
			Load ();
		} else if (collider.gameObject.tag == "Lift" && lift && !trigger) {
			trigger = true;
			Load ();
		}
	}

	public void Load()
	{
		GameObject[] zombie = GameObject.FindGameObjectsWithTag ("Zombie");
		foreach (GameObject zom in zombie) {
			zom.SetActive (false);
		}
		if (sound != null) {
			AudioSource.PlayClipAtPoint (sound, transform.position);
		}
		if (time) {
			// WaitForSeconds runs on scaled time, so at a timeScale of 0.2 the one-second wait in
			// Rate lasts about five real seconds.
			Time.timeScale = 0.2f;
			timer = 1f;
		} else {
			timer = 0f;
		}
		// save and unit are paired by index, so unit needs at least as many entries as save.
		for (int i = 0; i < save.Length; i++) {
			PlayerPrefs.SetInt (save [i], unit [i]);
		}
		StartCoroutine (Rate ());
	}

	IEnumerator Rate ()
	{
		yield return new WaitForSeconds (timer);
		PlayerPrefs.SetInt ("Stage", scene);
		tips.SetActive (true);
		// Normal speed is restored before either loading or showing an ad.
		Time.timeScale = 1;
		if (PlayerPrefs.GetInt ("Second") == 29091992) {
			if (!room) {
				// Loads "Stage" followed by the number, so scene 4 loads "Stage4". With room set,
				// it loads "Joe" or "Amy" depending on the stored "Color".
				string name = "Stage" + scene.ToString ();
				SceneManager.LoadScene (name);
			} else {
				if (PlayerPrefs.GetInt ("Color") == 0) {
					SceneManager.LoadScene ("Joe");
				} else {
					SceneManager.LoadScene ("Amy");
				}
			}
		} else {
			ShowRewardedAd ();
		}
	}

	public void ShowRewardedAd()
	{
		// flag stays set while an ad is showing, so repeated calls do not start a second one;
		// HandleShowResult clears it.
		if (Advertisement.IsReady ("video") && !flag) {
			flag = true;
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show ("video", options);
		} else if(!flag) {
			// With no ad ready, the panel is shown and Repeat tries again every 0.2 seconds.
			adspanel.SetActive (true);
			StartCoroutine (Repeat ());
		}
	}

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{ 
		// Finished, skipped and failed results all load the same scene, so the ad's outcome never
		// blocks progress.
		case ShowResult.Finished:
			flag = false;
			if (!room) {
				string name = "Stage" + scene.ToString ();
				SceneManager.LoadScene (name);
			} else {
				if (PlayerPrefs.GetInt ("Color") == 0) {
					SceneManager.LoadScene ("Joe");
				} else {
					SceneManager.LoadScene ("Amy");
				}
			}
				break;
		case ShowResult.Failed:
		case ShowResult.Skipped:
			flag = false;
			if (!room) {
				string name = "Stage" + scene.ToString ();
				SceneManager.LoadScene (name);
			} else {
				if (PlayerPrefs.GetInt ("Color") == 0) {
					SceneManager.LoadScene ("Joe");
				} else {
					SceneManager.LoadScene ("Amy");
				}
			}
			break;
		}
	}

	IEnumerator Repeat ()
	{
		yield return new WaitForSeconds (0.2f);
		repeat++;
		// Loads without an ad on the 31st retry, about 6.2 seconds after the panel first appears.
		if (repeat > 30) {
			if (!room) {
				string name = "Stage" + scene.ToString ();
				SceneManager.LoadScene (name);
			} else {
				if (PlayerPrefs.GetInt ("Color") == 0) {
					SceneManager.LoadScene ("Joe");
				} else {
					SceneManager.LoadScene ("Amy");
				}
			}
		} else {
			ShowRewardedAd ();
		}
	}
}
