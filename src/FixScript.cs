/*
 * At start, connects this object's hinge joint to the Rigidbody2D of the scene object named
 * "TrainFix", if one exists.
 */
using UnityEngine;

public class FixScript : MonoBehaviour
{
	void Start ()
	{
		GameObject train = GameObject.Find ("TrainFix");
		if (train != null) {
			GetComponent<HingeJoint2D> ().connectedBody = train.GetComponent<Rigidbody2D> ();
		}
	}
}
