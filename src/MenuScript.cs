/*
 * Runs the menu and pause controls of a scene and keeps sound and progress in PlayerPrefs. Start
 * restores the defaults that other scenes may have changed (time scale, frame rate, audio pause)
 * and applies the saved "Music" setting. UI buttons call the public methods. The Android back key
 * and Pause share the flag field, so either one can undo the other's pause.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class MenuScript: MonoBehaviour {

	public Image sound;
	public Sprite sound_on;
	public Sprite sound_off;
	/// <summary>
	/// Static copy of the inspector value _car, set in Start, so it can be read without a reference
	/// to this component.
	/// </summary>
	public static bool car = false;
	public bool _car = false;
	public string scene;
	public GameObject panel;
	bool flag = false;
	int music;

	void Awake() {

		// Collects, waits for finalizers, then collects again, so objects freed by finalizers are
		// reclaimed before the scene starts.
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		System.GC.Collect();
	}

	//=========================================================
	void Start () {

		car = _car;
		Time.timeScale = 1;
		Application.targetFrameRate = 60;
		AudioListener.pause = false;
		// 0, which is also the value when the key was never saved, means sound on; any other value
		// means muted.
		music = PlayerPrefs.GetInt("Music");

		if(music == 0){

			AudioListener.volume = 1;
			sound.sprite = sound_on;

		} else {

			AudioListener.volume = 0;
			sound.sprite = sound_off;
		}
	}

	//=========================================================
	void Update () {

		// The back key toggles the pause panel and freezes or resumes game time; this check is
		// skipped on every other platform.
		if(Application.platform == RuntimePlatform.Android){	

			if(Input.GetKeyDown(KeyCode.Escape)) {
			
				if(!flag){

					flag = true;
					panel.SetActive(true);
					Time.timeScale = 0;

				} else{

					flag = false;
					panel.SetActive(false);
					Time.timeScale = 1;

				}
			}
		}
	}

	//===========================================
	public void Continue() {

		// A saved Stage of 3 loads the scene "Stage3"; with no saved value it loads "Stage0".
		int result = PlayerPrefs.GetInt("Stage");
		string level = "Stage" + result;
		SceneManager.LoadScene(level);

	}

	//===========================================
	public void Valuation() {

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");

	}

	//===========================================
	public void Pause(int unit) {

		// Pause(0) freezes time and audio; any other value, such as 1, becomes the time scale and
		// resumes audio.
		Time.timeScale = unit;
		System.GC.Collect();

		if(unit == 0) {

		flag = true;
		AudioListener.pause = true;

		}else {
		
			flag = false;
			AudioListener.pause = false;
		}
	}

	//===========================================
	public void LoadLevel(string level) {

		Time.timeScale = 1;
		SceneManager.LoadScene(level);
	}

	//===========================================
	public void Repeat(int _unit){

		Time.timeScale = 1;
		// Stores the argument for the reloaded scene to read, then restarts the scene named in the
		// scene field.
		PlayerPrefs.SetInt("Repeat",_unit);
		SceneManager.LoadScene(scene);
	}

	//===========================================
	public void Close() {
			
		Time.timeScale = 1;
		Application.Quit();
	}

	//============================================
	public void Music() {
		// Flips the cached setting, saves it and updates the icon and volume to match.
		if (music == 0) {

			music = 1;
			PlayerPrefs.SetInt ("Music", 1);
			sound.sprite = sound_off;
			AudioListener.volume = 0;

		} else {
		
			music = 0;
			PlayerPrefs.SetInt("Music", 0);
			sound.sprite = sound_on;
			AudioListener.volume = 1;
		}
	}
}
