/*
 * Pools copies of one prefab in the same way as PoolSolid, but starts with 10 copies and has no
 * static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Poolbox : MonoBehaviour {
public GameObject pool;
GameObject part;
int unit;
Stack <GameObject> set=new Stack<GameObject>();
int total=10;
void Awake () {
set.Clear();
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
// unit counts the copies handed out, and when it passes total one new copy is made; otherwise Add
// pops from the stack, so Start must have filled it first.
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
