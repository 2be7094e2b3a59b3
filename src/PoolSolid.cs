/*
 * Keeps a stack of inactive copies of one prefab under this object, reachable from other scripts
 * through the static solid field. Add takes one copy out, places it and activates it. Replace
 * deactivates a copy and puts it back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PoolSolid : MonoBehaviour {
public static PoolSolid solid;
public GameObject pool;
GameObject part;
int unit;
Stack <GameObject> set=new Stack<GameObject>();
int total=20;
void Awake () {
set.Clear();
solid=GetComponent<PoolSolid>();
}
void Start () {
for(int a=0;a<total;a++)
{
part=Instantiate(pool);
part.transform.parent=transform;
set.Push(part.gameObject);
part.SetActive(false);
}
}
public void Add (Vector3 position, Quaternion rotation) {
unit++;
// Example of growth: with 20 copies already handed out, the 21st Add raises total to 21 and makes
// one new copy.
if(unit>total)
{
total=unit;
part=Instantiate(pool);
part.transform.parent=transform;
set.Push(part.gameObject);
part.SetActive(false);
}
part=set.Pop();
part.transform.position=position;
part.transform.rotation=rotation;
part.SetActive(true);
}
public void Replace(GameObject _part)
{
unit--;
set.Push(_part.gameObject);
_part.SetActive(false);
}
}
