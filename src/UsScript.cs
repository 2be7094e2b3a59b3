/*
 * Reacts to "Lift"-tagged colliders entering its trigger. With weapon set, it makes the parent
 * CharController select index 0. Otherwise it stops the character, activates act and deactivates
 * deact.
 */
using UnityEngine;

public class UsScript : MonoBehaviour 
{
    public GameObject act;
    public GameObject deact;
    public bool weapon = true;

    //============================

    void OnTriggerEnter2D (Collider2D collider) 
    {
        if (collider.gameObject.tag == "Lift")
        {
            if (weapon)
            {
                // GetComponentInParent also searches the collider's own object, so the
                // CharController may sit there or on any ancestor.
                collider.gameObject.GetComponentInParent<CharController>().Select(0);
            }

            else
            {
                collider.gameObject.GetComponentInParent<CharController>().Move(0);
                act.SetActive(true);
                deact.SetActive(false);
            }
        }
    }
}
