/*
 * Runs the hero's weapon set. Select switches among the weapon objects and sets the sound, hand
 * visibility, fire delay, shots per pull, projectile pool and idle animation for each. Attack
 * fires the current weapon. Indices 0 to 2 don't fire and only play a sound and the attack
 * animation. Indices 3 to 8 spend ammo from bullet[num - 3] and fire through SlowUpdate. attack is
 * a cooldown gate: Attack clears it and Rate restores it after shootingRate seconds. Transfer must
 * run before Select, because Select always writes to bulletShow.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Weapon : MonoBehaviour
{
    //============================

    public bool joe = true;
    /// <summary>
    /// Indexed by num; Select uses entries 0 to 8.
    /// </summary>
    public GameObject[] weapon = new GameObject[9];
    /// <summary>
    /// spawn and bullet are indexed by num - 3, so firing weapons 3 to 8 map to slots 0 to 5.
    /// </summary>
    public GameObject[] spawn = new GameObject[6];
    public Sprite[] part = new Sprite[2];
    public AudioClip recharge;
    public AudioClip[] sound = new AudioClip[3];
    public SpriteRenderer icon;
    public Poolbox firepack;
    public GameObject handL;
    public GameObject handR;
    public Animator animator;
    private Text bulletShow;
    /// <summary>
    /// Replaced by Transfer. bull picks the pool that receives each projectile, and Select uses
    /// indices 0 to 3.
    /// </summary>
    private Poolbox[] bullpack = new Poolbox[4];
    /// <summary>
    /// Ammo for each firing weapon; Start replaces these zeros with the starting counts.
    /// </summary>
    private int[] bullet = new int[6] { 0, 0, 0, 0, 0, 0 };

    private float shootingRate;
    private int shot;
    private int num;
    private int bull;
    private int _sound;

    private bool attack;
    private bool flag;
    private bool music;

    //============================

    void Start()
    {
        bullet[0] = 60;
        bullet[1] = 60;
        bullet[2] = 25;
        bullet[3] = 40;
        bullet[4] = 40;
        bullet[5] = 50;

        animator.SetTrigger("idle1");
    }

    //============================

    public void Transfer(GameObject _bulletShow, Poolbox[] pack)
    {
        bulletShow = _bulletShow.GetComponent<Text>(); 
        bullpack = pack;
    }

    //============================

    IEnumerator SlowUpdate()
    {
        for (var i = 0; i < shot; i++)
        {
            AudioSource.PlayClipAtPoint(sound[_sound], transform.position);

            // The muzzle effect and the projectile both start at the current weapon's spawn point.
            firepack.Add(spawn[num - 3].transform.position, spawn[num - 3].transform.rotation);
            bullpack[bull].Add(spawn[num - 3].transform.position, spawn[num - 3].transform.rotation);

            // Shots are spaced 0.06 seconds apart, so a burst of 6 spans about 0.36 seconds.
            yield return new WaitForSeconds(0.06f);
            // For weapon 8 with joe set, the icon alternates: part[1] after shot 0, part[0] after
            // shot 1, and so on through the burst.
            if (num == 8 && joe)
            {
                if (i % 2 == 1)
                {
                    icon.sprite = part[0];
                }

                else
                {
                    icon.sprite = part[1];
                }
            }
        }
    }

    //============================

    IEnumerator Rate()
    {
        yield return new WaitForSeconds(shootingRate);
        attack = true;
    }

    //============================

    public void Attack()
    {
        // attack is false until the first Select sets it, so Attack does nothing before a weapon
        // is chosen.
        if (attack)
        {
            attack = false;
            StartCoroutine(Rate());

            if (flag)
            {
                // An empty weapon still costs the cooldown, because Rate has already started.
                if (bullet[num - 3] > 0)
                {
                    // Clamp keeps the count at zero or more: 40 with shot 3 gives 37, and 2 with
                    // shot 3 gives 0.
                    bullet[num - 3] = Mathf.Clamp(bullet[num - 3] - shot, 0, bullet[num - 3]);
                    bulletShow.text = bullet[num - 3].ToString();
                    animator.SetTrigger("attack");
                    StartCoroutine(SlowUpdate());
                }
            }

            else
            {
                AudioSource.PlayClipAtPoint(sound[_sound], transform.position);
                animator.SetTrigger("attack");
            }
        }
    }

    //============================

    public void Dead () 
    {
        handR.SetActive(true);
        handL.SetActive(true);
        // Hides whichever weapon object num currently points at.
        weapon[num].SetActive(false);
        animator.SetBool("dead", true);
    }

    //============================

    public void Select(int _num)
    {
        // Re-arms at once, so switching weapons skips any cooldown still running.
        attack = true;

        AudioSource.PlayClipAtPoint(recharge, transform.position);

        handL.SetActive(false);
        handR.SetActive(false);

        // The previous weapon is hidden before num changes. On the first call num is 0, so
        // weapon[0] is hidden and shown again only if 0 is chosen.
        weapon[num].SetActive(false);
        num = _num;

        // Set for firing weapons by default; branches 0 to 2 clear it.
        flag = true;

        if (num == 0)
        {
            _sound = 3; 

            handR.SetActive(true);
            handL.SetActive(true);

            weapon[0].SetActive(true);
            flag = false;
            // Weapons that don't fire show "&" in place of a round count.
            bulletShow.text = "&";
            animator.SetTrigger("idle1");
        }

        else if (num == 1) //РАДИО
        {
            _sound = 3;

            handL.SetActive(true);

            weapon[1].SetActive(true);
            flag = false;
            bulletShow.text = "&";
            animator.SetTrigger("idle1");
        }

        else if (num == 2) //МАГАЗИН
        {
            _sound = 3;

            handL.SetActive(true);
            weapon[2].SetActive(true);
            flag = false;
            bulletShow.text = "&";
            animator.SetTrigger("idle1");
        }

        else if (num == 3) //ПРОА 9ММ
        {
            _sound = 0;

            handL.SetActive(true);
            weapon[3].SetActive(true);

            shootingRate = 0.4f;
            shot = 1;
            bulletShow.text = bullet[0].ToString();
            animator.SetTrigger("idle2");
            bull = 0;
        }


        else if (num == 4) //СТЕЧКИН 9ММ
        {
            _sound = 0;

            handL.SetActive(true);
            weapon[4].SetActive(true);

            shootingRate = 0.4f;
            // shot 3 makes each pull fire a three-round burst and spend three rounds.
            shot = 3;
            bulletShow.text = bullet[1].ToString();
            animator.SetTrigger("idle2");
            bull = 0;
        }

        else if (num == 5) //ИЖ-43
        {
            _sound = 1;

            handL.SetActive(false);
            weapon[5].SetActive(true);

            shootingRate = 0.8f;
            shot = 1;
            bulletShow.text = bullet[2].ToString();
            animator.SetTrigger("idle3");
            bull = 3;
        }

        else if (num == 6) //МОСИН 7.62
        {
            _sound = 0;

            handL.SetActive(false);
            weapon[6].SetActive(true);

            shootingRate = 0.6f;
            shot = 3;
            bulletShow.text = bullet[3].ToString();
            if (joe)
            {
                animator.SetTrigger("idle4");
            }

            else
            {
                animator.SetTrigger("idle3");
            }

            bull = 1;
        }

        else if (num == 7) //ТТ 45
        {
            _sound = 2;

            handL.SetActive(false);
            weapon[7].SetActive(true);

            shootingRate = 0.6f;
            shot = 3;
            bulletShow.text = bullet[4].ToString();
            animator.SetTrigger("idle3");
            bull = 2;
        }
        else if (num == 8) //DP 28
        {
            _sound = 2;

            handL.SetActive(false);
            weapon[8].SetActive(true);

            shootingRate = 1f;
            shot = 6;
            bulletShow.text = bullet[5].ToString();
            if (joe)
            {
                animator.SetTrigger("idle5");
            }

            else
            {
                animator.SetTrigger("idle3");
            }

            bull = 2;
        }
    }
}
