/*
 * Lets a menu panel be dragged sideways with the pointer. On release it coasts with falling speed,
 * or eases back at 30 units/s when it is past distance1 or below distance2.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScrollPanel : MonoBehaviour {
public GameObject block;
Vector3 position;
public int distance1;
public int distance2;
float start;
float move;
float lastpos;
float speed;
bool flag;
void Update () {
if(Input.GetMouseButtonDown(0))
{start=Input.mousePosition.x;
position=transform.position;}
if(Input.GetMouseButton(0))
{move=Input.mousePosition.x-start;
// Pointer pixels map to world units at 50:1, so a 100-pixel drag moves 2 units; speed is clamped
// to ±200 units per second.
transform.position=position+new Vector3(move/50, 0);
speed=(transform.position.x-lastpos)/Time.deltaTime;
if(Mathf.Abs(speed)>200)speed=Mathf.Sign(speed)*200;
lastpos=transform.position.x;
if(Mathf.Abs(move)>50)block.SetActive(true);}
else
{block.SetActive(false);
if(transform.position.x>distance1)
{flag=true;
Vector3 diss=new Vector3(-30, 0, 0);
diss*=Time.deltaTime;
transform.Translate(diss);
speed=0;}
else if(transform.position.x<distance2)
{flag=true;
Vector3 diss=new Vector3(30, 0, 0);
diss*=Time.deltaTime;
transform.Translate(diss);
speed=0;}
else flag=false;
// Coasting keeps 90% of the speed each frame (10 → 9 → 8.1) until it drops to 0.2.
if(Mathf.Abs(speed)>0.2&&flag==false)
{Vector3 diss=new Vector3(speed, 0, 0);
diss*=Time.deltaTime;
speed*=0.9f;
transform.Translate(diss);}
}
}
}
