/*
 * Runs a scripted tutorial loop. The hero walks right until it is within 2.2 units of the zombie,
 * attacks, backs off for a second, turns round, and repeats while the zombie exists. Foward and
 * Back start each other in turn, so only one of them runs at a time. Once the zombie is gone, Back
 * lowers the panels and shows the button and the weapon panel.
 */
using System.Collections;
using UnityEngine;

public class TutorialScript : MonoBehaviour 
{
    public GameObject panel1;
    public GameObject panel2;
    public GameObject button;
    public GameObject weapon_panel;

    public GameObject zombie;

    CharController hero;
    Weapon weapon;

    private float distance;

    //============================

    void Start()
    {
        hero = GetComponent<CharController>();
        // hero.part must carry a Weapon. Selecting index 1 clears that weapon's flag, so Attack
        // only plays a sound and the attack animation.
        weapon = hero.part.GetComponent<Weapon>();

        weapon.Select(1);
        hero.Move(1);

        panel1.GetComponent<Animator>().SetBool("panel", true);
        panel2.GetComponent<Animator>().SetBool("panel", true);

        StartCoroutine(Foward());
    }

    //============================

    IEnumerator Foward () 
    {
        while (true)
        {
            // Checked every 0.04 seconds rather than every frame.
            distance = Vector3.Distance(transform.position, zombie.transform.position);
            if (distance < 2.2f)
            {
                hero.Move(0);

                weapon.Attack();
                StartCoroutine(Back());
                break;
            }

            yield return new WaitForSeconds(0.04f);
        }
    }

    //============================

    IEnumerator Back () 
    {
        yield return new WaitForSeconds(0.5f);
        hero.Move(-1);

        yield return new WaitForSeconds(1f);
        hero.Move(0);
        hero.Flip();

        // Compares as null once the zombie's GameObject has been destroyed, for example by
        // ZombieScript.Damage.
        if (zombie != null)
        {
            StartCoroutine(Foward());
        }

        else
        {
            panel1.GetComponent<Animator>().SetBool("panel", false);
            panel2.GetComponent<Animator>().SetBool("panel", false);

            button.SetActive(true);
            weapon_panel.SetActive(true);

            yield return new WaitForSeconds(0.2f);
            // Set runs 0.2 seconds after weapon_panel has been activated.
            weapon_panel.GetComponent<Panel>().Set();
        }
    }
}
