/*
 * A pooled projectile fired at 20 units/s along its right axis, signed by the hero's facing when
 * flag is set. It returns to its parent Poolbox after 0.6 s.
 */
using System.Collections;
using UnityEngine;
public class ShotScript : MonoBehaviour {
PoolBlood blood;
PoolDebris debris;
public bool flag=true;
public int side=1;
public int damage=1;
void Awake () {
blood=PoolBlood.blood;
debris=PoolDebris.debris;
}
void OnEnable () {
if(flag){side=CharController.direction;}
GetComponent<BoxCollider2D>().isTrigger=true;
GetComponent<Rigidbody2D>().velocity=transform.right*20*side;
StartCoroutine(Rate());
}
void OnTriggerEnter2D (Collider2D collider) {
// Hitting a zombie plays the knock clip and sprays six blood effects 0.01 s apart, then returns
// the shot early. Hitting a "Subject" spawns debris and the shot keeps flying.
if(collider.gameObject.tag=="Zombie")
{AudioSource.PlayClipAtPoint(Manager.knock,transform.position);
StartCoroutine (Bleed());}
else if(collider.gameObject.tag=="Subject")
{AudioSource.PlayClipAtPoint(Manager.tree,transform.position);
debris.Add(transform.position,transform.rotation);}
}
IEnumerator Rate() {
yield return new WaitForSeconds(0.6f);
GetComponentInParent<Poolbox>().Replace(gameObject);
}
IEnumerator Bleed() {
for(int i=0;i<6;i++)
{blood.Add(transform.position,transform.rotation);
yield return new WaitForSeconds(0.01f);}
GetComponentInParent<Poolbox>().Replace(gameObject);
}
}
