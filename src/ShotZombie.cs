/*
 * On touching the hero or a "Person", plays the knock clip when "Music" is saved as 1 and spawns
 * six pooled blood effects 0.01 s apart.
 */
using System.Collections;
using UnityEngine;
public class ShotZombie : MonoBehaviour {
PoolBlood blood;
AudioClip hit;
public int damage=5;
void Start () {
blood=PoolBlood.blood;
hit=Manager.knock;
}
void OnTriggerEnter2D (Collider2D collider) {
if(collider.gameObject.tag=="Heros"||collider.gameObject.tag=="Person")
{if(PlayerPrefs.GetInt("Music")==1)AudioSource.PlayClipAtPoint(hit,transform.position);
StartCoroutine (Bleed());}
}
IEnumerator Bleed() {
for(int i=0;i<6;i++)
{blood.Add(transform.position,transform.rotation);
yield return new WaitForSeconds(0.01f);}
}
}
