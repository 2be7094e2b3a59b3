/*
 * Shop entry for one dress tier. A coroutine reads the BuyDress progress every half second and
 * sets the lock, price and not-available visuals. Push shows this tier's armor, and Select equips
 * the tier, buys it if it is the next one, or shows an error. Tiers unlock in order, because only
 * progress num - 1 makes tier num buyable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BuyDress : MonoBehaviour 
{

public AudioClip sound;
public GameObject info;
public GameObject close;
public GameObject not;
public GameObject _price;
public GameObject opt;
public GameObject[] error = new GameObject[2];

public int armor;
public int price;
public int num;

private int unit;
private int _unit;

void OnEnable()
{
StartCoroutine(SlowUpdate());
}

IEnumerator SlowUpdate ()
{
 while (true)
  {
   _unit = PlayerPrefs.GetInt("BuyDress");
 
   // E.g. with num 3: progress 3 or more removes the lock, 2 shows the price, and anything lower
   // hides it.
   if (_unit >= num)
      close.SetActive(false);
    else if (_unit == num - 1)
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
info.GetComponent<Text>().text = (armor * num).ToString();
}

public void Select () 
{
 if (_unit >= num)
   {
    PlayerPrefs.SetInt("Dress", num);
    // Stored armor is num times armor, e.g. tier 2 with armor 25 gives 50, the same value Push
    // displays.
    PlayerPrefs.SetInt("Armor", num * armor);
   }
   else if (_unit == num -1)
     {
      int sum = PlayerPrefs.GetInt("Unit");
      AudioSource.PlayClipAtPoint(sound, new Vector3(0,0,0));
      PlayerPrefs.SetInt("Unit", sum + price);
      PlayerPrefs.SetInt("Dress", num);
      PlayerPrefs.SetInt("Armor", num * armor);
      PlayerPrefs.SetInt("BuyDress", num);
      close.SetActive(false);
      // Setting _unit right away lets a second Select equip at once instead of waiting for the
      // next poll.
      _unit = num;
     }
    else
       error[1].SetActive(true);
}

}
