/*
 * Pays a reward for watching a rewarded video ad. A button click calls ShowRewardedAd, and a
 * finished ad adds prize to the PlayerPrefs key named by save. flag blocks overlapping requests
 * while an ad is showing or a retry is pending. If no ad is ready, Repeat retries every 0.1
 * seconds. Enabling the object deactivates every other "Select"-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

public class UnityAdsMoney : MonoBehaviour
{
    public string save = "Score";
    public int prize;

    public AudioClip sound;

    private Button but; 

    private bool flag;
    private int num;

    //============================

    void Start()
    {
        but = GetComponent<Button>();
    }

    //============================

    void OnEnable()
    {
        GameObject[] go = GameObject.FindGameObjectsWithTag("Select");
        foreach (GameObject _go in go)
        {
            if (_go != gameObject)
            {
                _go.SetActive(false);
            }
        }
    }

    //============================

    void Update () 
    {
        // Runs while no request is pending. Removing the listener before adding it keeps exactly
        // one ShowRewardedAd listener on the button, and the retry counter is reset.
        if(but && !flag) 
        {
            but.onClick.RemoveListener(ShowRewardedAd);
            but.onClick.AddListener(ShowRewardedAd);
            num = 0;
        }
    }

    //============================

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo") && !flag) 
        {
            num = 0;
            flag = true;
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        } 

        else if(!flag)
        {
            flag = true;
            StartCoroutine(Repeat());
        }

    }

    //============================

    void HandleShowResult(ShowResult result)
    {
        // Only a Finished result pays out. Any other result just clears flag so a new request can
        // start.
        if (result == ShowResult.Finished) 
        {
            if (flag)
            {
                AudioSource.PlayClipAtPoint(sound, new Vector3(0,0,0));
                int sum = PlayerPrefs.GetInt(save);
                PlayerPrefs.SetInt(save, sum + prize);
            }
        }
        flag = false;
    }

    //============================

    IEnumerator Repeat () 
    {
        yield return new WaitForSeconds(0.1f);
        flag = false;
        // With no ad ever ready, retries run until num reaches 10: the first call plus nine
        // retries, about 0.9 seconds in all.
        num++; 
        if (num < 10)
        {
            ShowRewardedAd();
        }
    }
}
