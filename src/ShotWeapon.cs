/*
 * On touching a zombie or a "Subject", starts the matching particle timer and plays the knock or
 * tree clip, both clips cached from Manager at Start.
 */
using UnityEngine;
public class ShotWeapon : MonoBehaviour {
public ParticlesTimer blood;
public ParticlesTimer debris;
AudioClip knock;
AudioClip tree;
public int damage=1;
void Start () {
knock=Manager.knock;
tree=Manager.tree;
}
void OnTriggerEnter2D (Collider2D collider) {
if(collider.gameObject.tag=="Zombie")
{blood.Begin();
AudioSource.PlayClipAtPoint(knock,transform.position);}
else if(collider.gameObject.tag=="Subject")
{debris.Begin();
AudioSource.PlayClipAtPoint(tree,transform.position);}
}
}
