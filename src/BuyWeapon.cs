/*
 * Shop entry for weapon tier num in slot part. A coroutine rereads BuyWeapon plus the slot number
 * every half second and shows the lock, the price or neither. Push fills the info panel with two
 * icons and the bullet text. Select equips the tier by writing Weapon plus the slot number, buys
 * it if it is the next tier, or shows an error.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BuyWeapon : MonoBehaviour 
{

public AudioClip sound;
public GameObject close;
public GameObject not;
public GameObject _price;
public GameObject opt;
public GameObject[] info = new GameObject[3];
public GameObject[] error = new GameObject[2];
public Sprite[] icon = new Sprite[2];

public string bullet;
public int part;
public int num;
public int price;

private string save;
private string _save;
private int unit;
private int _unit;
void OnEnable()
{
save = "Weapon" + part.ToString();
StartCoroutine(SlowUpdate());
}

IEnumerator SlowUpdate ()
{
 while (true)
  {
   _save = "BuyWeapon" + part.ToString();
   _unit = PlayerPrefs.GetInt(_save);
 
   // Tiers unlock in order: progress num or higher removes the lock, and exactly num - 1 makes
   // this tier buyable, e.g. num 2 needs progress 1.
   if (_unit >= num)
      close.SetActive(false);
    else if (_unit == num -1)
     {
      not.SetActive (false);
      _price.SetActive(true);
     }
    else
       _price.SetActive(false);

   yield return new WaitForSeconds(0.5f);
  }
}

public void Push ()
{
GameObject obj = GameObject.FindGameObjectWithTag("Select");
if (obj != null)
   {
    obj.SetActive(false);
   }

opt.SetActive(true);
info[0].GetComponent<Image>().sprite = icon[0];
info[1].GetComponent<Image>().sprite = icon[1];
info[2].GetComponent<Text>().text = bullet;
}

public void Select () 
{
 if (_unit >= num)
    PlayerPrefs.SetInt(save, num);
   else if (_unit == num -1)
     {
      int sum = PlayerPrefs.GetInt("Unit");
      AudioSource.PlayClipAtPoint(sound, new Vector3(0,0,0));
      PlayerPrefs.SetInt("Unit", sum + price);
      // Progress and the equipped weapon both become num, so buying also equips.
      PlayerPrefs.SetInt(_save, num);
      PlayerPrefs.SetInt(save, num);
      close.SetActive(false);
      // Updating _unit at once means a repeated Select equips without waiting for the next poll.
      _unit = num;
     }
    else
       error[1].SetActive(true);
}

}
