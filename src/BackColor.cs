/*
 * Switches the main camera's background to one fixed color while an object tagged Heros is inside
 * this trigger, and to another when it leaves.
 */
using UnityEngine;

public class BackColor : MonoBehaviour 
{

void OnTriggerEnter2D (Collider2D collider) 
{
if (collider.gameObject.tag == "Heros")
  {
   Camera.main.backgroundColor = new Color(0.235f, 0.235f, 0.235f, 0f);
  }
}

void OnTriggerExit2D (Collider2D collider) 
{
if (collider.gameObject.tag == "Heros")
  {
   Camera.main.backgroundColor = new Color(0.45f, 0.52f, 0.54f, 0f);
  }
}

}
