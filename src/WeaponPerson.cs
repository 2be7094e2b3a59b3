/*
 * Controls an armed character's weapon and hand visuals. Attack fires a new bullet from the spawn
 * point in the given direction. State, Repair and Dead switch between showing the weapon and
 * showing bare hands, each with its matching animator state.
 */
using UnityEngine;

public class WeaponPerson : MonoBehaviour 
{
    public AudioClip sound;

    public Rigidbody2D bullet;
    public Poolbox pack;
    public GameObject weapon;
    public GameObject spawn;
    public GameObject handL;
    public GameObject handR;
    public Animator animator;
    private float shootingRate;

    //============================

    void Start()
    {
        animator.SetTrigger("idle3");
    }

    //============================

    public void Attack (float side) 
    {
        Rigidbody2D instant = Instantiate(bullet, spawn.transform.position, spawn.transform.rotation); 
        // side sets the direction: 1 sends the bullet along the weapon's right axis at 25 units
        // per second, and -1 sends it the opposite way.
        instant.velocity = weapon.transform.right * 25 * side;

        AudioSource.PlayClipAtPoint(sound, transform.position);
        animator.SetTrigger("attack");
    }

    //============================

    public void State () 
    {
        animator.SetTrigger("idle3"); 
        // State and Repair are opposites: one shows the weapon and hides the hands, the other does
        // the reverse.
        handR.SetActive(false);
        handL.SetActive(false);
        weapon.SetActive(true);
    }

    //============================

    public void Repair () 
    {
        handR.SetActive(true);
        handL.SetActive(true);
        weapon.SetActive(false);
        animator.SetTrigger("repair"); 
    }

    //============================

    public void Dead () 
    {
        handR.SetActive(true);
        handL.SetActive(true);
        weapon.SetActive(false);
        // dead is set as a bool rather than a trigger, so it stays true after this call.
        animator.SetBool("dead", true);
    }
}
