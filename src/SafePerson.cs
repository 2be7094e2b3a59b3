/*
 * Sets a rescue key to 0 at start. The first "Heros" contact stops the player, saves 1, shows chat
 * and removes this component, so it fires once.
 */
using UnityEngine;
public class SafePerson : MonoBehaviour {
public GameObject chat;
public CharController player;
public string save;
void Start () {
PlayerPrefs.SetInt(save,0);	
GetComponent<Animator>().SetBool("flag",true);
}
void OnTriggerEnter2D (Collider2D collider) {
if(collider.gameObject.tag=="Heros"){player.Move(0);
PlayerPrefs.SetInt(save,1);
GetComponent<Animator>().SetBool("flag",false);
chat.SetActive(true);
Destroy(this);}
}
}
