/*
 * Fuel shop item. Start reads the stored Fuel and hides the close overlay once Fuel reaches
 * maxfuel. Push clears the current Select marker and sets the description in both languages.
 * Select adds price to Score and raises Fuel by 10 until the cap is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyFuel : MonoBehaviour 
{

public AudioClip sound;
public string txtEn;
public string txtRu;
public int price;
public int maxfuel = 110;

public GameObject close;
public GameObject error;

public SaveLang info;

private int unit;
 
void Start () 
{
 unit = PlayerPrefs.GetInt("Fuel");

 if (unit >= maxfuel)
     close.SetActive(false);
}
    
public void Push ()
{
GameObject obj = GameObject.FindGameObjectWithTag("Select");
if (obj != null)
   {
    obj.SetActive(false);
   }

info.TxtRu(txtRu);
info.TxtEn(txtEn);
}

public void Select () 
{
 if (unit < maxfuel)
   {
    int _unit = PlayerPrefs.GetInt("Score");
    AudioSource.PlayClipAtPoint(sound, new Vector3(0,0,0));
    PlayerPrefs.SetInt("Score", _unit + price);
    
    // With the default cap of 110, starting from 0 takes eleven purchases.
    unit = unit + 10;
    PlayerPrefs.SetInt("Fuel", unit);
    
    if (unit >= maxfuel)
        close.SetActive(false);
   }
}
}
