/*
 * Follows a target with SmoothDamp, keeping it PosX ahead in the facing Direction and PosY above
 * the view center. Start sets the orthographic size from the Color preference and follows
 * _target[0]. isTarget switches to another entry, and Side flips the horizontal lead.
 */
using UnityEngine;
 
public class CameraScript : MonoBehaviour
{
public Transform[] _target = new Transform[0];

public float damp = 0.15f;
public float PosY = 0.75f;
public float PosX = 2f;
public float size1;
public float size2;

private Vector3 velocity;
private Transform target;
private int Direction = 1;

 void Start ()
  {
   velocity = Vector3.zero;

   if (PlayerPrefs.GetInt("Color") == 0)
      Camera.main.orthographicSize = size1;
     else
      Camera.main.orthographicSize = size2;

   target = _target[0];
  }


 void Update()
  {
   if (target != null)
     {
      // anchorPoint is used only for its z depth, which maps the viewport center back to world
      // space.
      Vector3 anchorPoint =
      GetComponent<Camera>().WorldToViewportPoint(new Vector3(target.position.x + 0.75f, target.position.y + 0.75f, target.position.z));

      // delta is the gap between the offset target point and the world point at the view center;
      // adding it gives the destination, which SmoothDamp approaches over roughly damp seconds.
      Vector3 delta = new Vector3(target.position.x + (PosX * Direction), target.position.y + PosY, target.position.z) -
      GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, anchorPoint.z));

      Vector3 destination = transform.position + delta;

      transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, damp);
     }
  }

public void Position () 
{
 // Resets the horizontal lead to its default of 2.
 PosX = 2f;
}

public void Side (int side)
{
 Direction = side;
}

public void isTarget (int unit) 
{
 target = _target[unit];
}

}
