/*
 * Moves a repeating background tile along with the car or the hero, as MenuScript.car chooses.
 * Every 0.06 s, if the followed object is more than distance ahead of or behind the tile, the tile
 * jumps 2×distance that way.
 */
using System.Collections;
using UnityEngine;
public class RepeatScript : MonoBehaviour {
float position;
public float distance=20;
void Start () {
if(MenuScript.car)StartCoroutine(CarUpdate());
else StartCoroutine(HeroUpdate());
}
IEnumerator CarUpdate() {
while(true)
{
position=transform.position.x;
// Example: with distance 20, a tile at x=0 and the car at 25, the tile moves to x=40.
if(CarScript.position>(position+distance))transform.Translate(distance*2,0,0);
else if(CarScript.position<(position-distance))transform.Translate(-1*distance*2,0,0);
yield return new WaitForSeconds(0.06f);}
}
IEnumerator HeroUpdate() {
while(true)
{
position=transform.position.x;
if(CharController.position>(position+distance))transform.Translate(distance*2,0,0);
else if(CharController.position<(position-distance))transform.Translate(-1*distance*2,0,0);
yield return new WaitForSeconds(0.06f);}
}
}
