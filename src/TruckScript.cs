/*
 * Ends the run when the truck loses a joint or a "Person"-tagged collider leaves its trigger. It
 * sets "Repeat" in PlayerPrefs, slows time to 0.2 and loads "Stage7" after a short wait. When pos
 * is set, enabling the object also repositions the main camera.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TruckScript : MonoBehaviour 
{
    public bool pos;

    void OnEnable()
    {
        if (pos)
        {
            Camera.main.GetComponent<CameraScript> ().Position ();
        }
    }

    //============================

    void OnJointBreak2D()
    {
        PlayerPrefs.SetInt("Repeat", 1);
        Time.timeScale = 0.2f;
        StartCoroutine(Rate());
    }

    //============================

    void OnTriggerExit2D (Collider2D collider) 
    {
        if (collider.gameObject.tag == "Person")
        {
            PlayerPrefs.SetInt("Repeat", 1);
            Time.timeScale = 0.2f;
            StartCoroutine(Rate());
        }
    }

    //============================

    IEnumerator Rate () 
    {
        // WaitForSeconds counts scaled time, so at timeScale 0.2 this wait lasts about 2.5 real
        // seconds.
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("Stage7");
    }
}
