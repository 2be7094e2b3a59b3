/*
 * Drives the main menu. It restores the saved mute state and reveals the first panel two seconds
 * after start. It then moves through new game, hero choice and start using panels and animator
 * flags. num records the current step for Back and the Android back key. Starting or continuing
 * waits two seconds, then loads "Start" for a new game, or "Stage" plus the saved stage for a
 * continued game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public Image sound;
	public Sprite sound_on;
	public Sprite sound_off;
	public GameObject cont;
	public GameObject canvas;
	Animator animator;
	int num;
	int music;
	int one;
	int unit;
	int scene;
	int repeat;
	bool flag;
	bool restart;
	/// <summary>
	/// NewGame shows index 0 and index 1, and Man, Woman and NewStart move on to index 2.
	/// </summary>
	public GameObject[] panel=new GameObject[3];

	void Start ()
	{
		restart = false;
		Time.timeScale = 1;
		Camera.main.backgroundColor = new Color(1f,1f,1f);
		// A "Music" value of 0 means sound on and 1 means muted; Music() flips between them and
		// saves the new value.
		music = PlayerPrefs.GetInt ("Music");
		if(music == 0)
		{
			AudioListener.volume = 1;
			sound.sprite = sound_on;
		}
		else
		{
			AudioListener.volume = 0;
			sound.sprite = sound_off;
		}
		PlayerPrefs.SetInt ("Repeat", 1);
		animator = GetComponent<Animator> ();
		// A stored "Continue" of 0 hides the continue button; NewStart sets it to 1.
		if (PlayerPrefs.GetInt ("Continue") == 0) {
			cont.SetActive (false);
		}
		StartCoroutine (Rate ());
	}

	IEnumerator Rate ()
	{
		yield return new WaitForSeconds (2f);
		animator.SetBool ("start", true);
		panel [0].SetActive (true);
	}

	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown (KeyCode.Escape)) {
			Back ();
		}
	}
		
	/// <summary>
	/// Opens the game's store page in the browser.
	/// </summary>
	public void Valuation ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.TheLastRoad");
	}

	public void NewGame ()
	{
		num = 1;
		panel [0].SetActive (false);
		panel [2].SetActive (false);
		panel [1].SetActive (true);
		animator.SetBool ("man", false);
		animator.SetBool ("woman", false);
		animator.SetBool ("new", true);
	}

	public void Man ()
	{
		unit = 0;
		num = 2;
		panel [1].SetActive (false);
		panel [2].SetActive (true);
		animator.SetBool ("new", false);
		animator.SetBool ("man", true);
	}

	public void Woman ()
	{
		unit = 1;
		num = 2;
		panel [1].SetActive (false);
		panel [2].SetActive (true);
		animator.SetBool ("new", false);
		animator.SetBool ("woman", true);
	}

	public void Back ()
	{
		// num 1 returns from hero choice to the first panel, num 2 goes back to hero choice and
		// num 3 reopens the first panel; num 0 does nothing.
		if(num == 1)
		{
			panel [1].SetActive (false);
			panel [0].SetActive (true);
			animator.SetBool ("new", false);
			num = 0;
		}
		else if(num == 2)
		{
			NewGame ();
			num = 1;
		}
		else if(num == 3)
		{
			animator.SetBool ("start", true);
			panel [0].SetActive (true);
			num = 0;
		}
	}

	public void NewStart ()
	{
		restart = true;
		// unit is 0 after Man and 1 after Woman and is stored as "Color"; a new game always resets
		// "Stage" to 1.
		if (unit == 0) {
			scene = 1;
			PlayerPrefs.SetInt ("Continue", 1);
			PlayerPrefs.SetInt ("Color", 0);
			PlayerPrefs.SetInt ("Stage", 1);
			panel [2].SetActive (false);
			animator.SetBool ("start", false);
			StartCoroutine (StartGame ());
		} else if (unit == 1) {
			scene = 1;
			PlayerPrefs.SetInt ("Continue", 1);
			PlayerPrefs.SetInt ("Color", 1);
			PlayerPrefs.SetInt ("Stage", 1);
			panel [2].SetActive (false);
			animator.SetBool ("start", false);
			StartCoroutine (StartGame ());
		}
	}

	public void Continue ()
	{
		panel [0].SetActive (false);
		animator.SetBool ("start", false);
		scene = PlayerPrefs.GetInt ("Stage");
		StartCoroutine (StartGame ());
	}

	public void Exit ()
	{
		Application.Quit ();
	}

	public void Music ()
	{
		if(music == 0)
		{
			music = 1;
			PlayerPrefs.SetInt ("Music", 1);
			sound.sprite = sound_off;
			AudioListener.volume = 0;
		}
		else
		{
			music = 0;
			PlayerPrefs.SetInt ("Music", 0);
			sound.sprite = sound_on;
			AudioListener.volume = 1;
		}
	}

	IEnumerator StartGame ()
	{
		yield return new WaitForSeconds (2);
		// Only NewStart sets restart; Continue loads the saved stage, so a stored stage of 3 loads
		// "Stage3".
		if (restart) {
			SceneManager.LoadScene ("Start");
		} else {
			string name = "Stage" + scene.ToString ();
			SceneManager.LoadScene (name);
		}
	}

	public void MenuButton ()
	{
		SceneManager.LoadScene ("Menu");
	}
}
