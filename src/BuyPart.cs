/*
 * Shop item for one part variant. SetPart plus the slot number holds the equipped variant (0 for
 * none), and BuyPart plus the slot number records a purchase. Start hides the preview unless this
 * variant is equipped and, when first is false, hides the close overlay once the part is bought.
 * Select buys an unbought item (adding price to Score and equipping it); otherwise it toggles the
 * slot between num and 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPart : MonoBehaviour 
{

public AudioClip sound;
public GameObject _part;
public string txtEn;
public string txtRu;
public int part;
public int num;
public int price;

public bool first = true;

public GameObject close;
public GameObject error;

public SaveLang info;

private int unit;
private int _unit;

private string save;
private string buysave;
 
void Start () 
{
 save = "SetPart" + part.ToString();
 _unit = PlayerPrefs.GetInt(save);

 if (_unit != num)
  if(_part != null)
     _part.SetActive(false);

 if (!first)
   {
    buysave = "BuyPart" + part.ToString();
    unit = PlayerPrefs.GetInt(buysave);

    if (unit == 1)
        close.SetActive(false);
   }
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
 // When first is set, unit stays 0 but this branch is skipped, so such items are only ever
 // toggled.
 if (unit != 1 && !first)
   {
    // This local _unit hides the field, which is why this._unit is used below.
    int _unit = PlayerPrefs.GetInt("Score");
    AudioSource.PlayClipAtPoint(sound, new Vector3(0,0,0));
    PlayerPrefs.SetInt("Score", _unit + price);
    PlayerPrefs.SetInt(buysave, 1);
    unit = 1;
    PlayerPrefs.SetInt(save, num);
    this._unit = num;
    if(_part != null)
       _part.SetActive(true);
    close.SetActive(false);
   }
  else
    {
     _unit = PlayerPrefs.GetInt(save);

     if (_unit == num)
        {
         if(_part != null)
            _part.SetActive(false);

         // Selecting the equipped variant unequips it by storing 0 in the slot.
         PlayerPrefs.SetInt(save, 0);
         _unit = 0;
        }
       else
        {
         if(_part != null)
            _part.SetActive(true);

         PlayerPrefs.SetInt(save, num);
         _unit = num;
        }
    }

}
}
