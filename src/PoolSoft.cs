/*
 * Object pool for soft particles. Start fills a stack with 20 inactive copies of the pool prefab
 * parented to this object. Add activates one at a given pose and Replace returns it. The static
 * soft field gives access to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolSoft: MonoBehaviour {

	public static PoolSoft soft;
	public GameObject pool;
	GameObject part;
	/// <summary>
	/// Number of pooled objects currently active.
	/// </summary>
	int unit;
	Stack<GameObject> set = new Stack<GameObject>();
	int total = 20;

	//===========================================
	void Awake() {

		set.Clear();
		soft = GetComponent<PoolSoft>();
	}

	//===========================================
	void Start () {

		for(int i = 0;i < total; i++) {

			part = Instantiate(pool);
			part.transform.parent = transform;
			set.Push(part.gameObject);
			part.SetActive(false);
		}
	}
	
	//===========================================
	public void Add (Vector3 position, Quaternion rotation) {
		
		unit += 1;
		
		// When more are in use than exist, one new object is created: 21 in use raises total to
		// 21.
		if(unit > total) {
			
			total = unit;
			part = Instantiate(pool);
			part.transform.parent = transform;
			set.Push(part.gameObject);
			part.SetActive(false);
		}
		
		// Requires the stack filled by Start; an empty Stack makes Pop throw
		// InvalidOperationException.
		part = set.Pop();
		part.transform.position = position;
		part.transform.rotation = rotation;
		part.SetActive(true);
		
	}
	
	//===========================================
	public void Replace(GameObject _part){
		
		// Lowers the in-use count and stores the object inactive until the next Add.
		unit -= 1;
		set.Push(_part);
		_part.SetActive(false);
		
	}
}
