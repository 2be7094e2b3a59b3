/*
 * Trigger zone: when an object tagged Heros or Car enters, it stops the assigned hero, switches on
 * every act object, switches off every deact object and destroys every dest object. Unless
 * destthis is false, it then destroys its own GameObject.
 */
using UnityEngine;

public class Appearance : MonoBehaviour 
{

public GameObject[] act = new GameObject[0];
public GameObject[] deact = new GameObject[0];
public GameObject[] dest = new GameObject[0];
public GameObject hero = null;

public bool exit = false;
public bool destthis = true;

void OnTriggerEnter2D(Collider2D collider)
{
 if (collider.gameObject.tag == "Heros" || collider.gameObject.tag == "Car")
   {
    if (hero != null)
      {
       // Move(0) zeroes the hero's horizontal input, so the hero halts at the zone.
       hero.GetComponent<CharController>().Move(0);
      }

    for (int i = 0; i < act.Length; i ++)
       {
        act[i].SetActive(true);
       }

    for (int i = 0; i < deact.Length; i ++)
       {
        deact[i].SetActive(false);
       }
    for (int i = 0; i < dest.Length; i ++)
       {
        Destroy(dest[i]);
       }

    if (destthis) 
    {
     Destroy(this.gameObject);
    } 
   }
}

void OnTriggerExit2D(Collider2D collider)
{
 // Leaving undoes the enter toggles only when exit is set; dest objects stay destroyed.
 if (exit)
   {
    if (collider.gameObject.tag == "Heros" || collider.gameObject.tag == "Car")
      {
       for (int i = 0; i < act.Length; i ++)
          {
           act[i].SetActive(false);
          }

       for (int i = 0; i < deact.Length; i ++)
          {
           deact[i].SetActive(true);
          }
      }
   }

}

}
