/*
 * Runs one zombie enemy. Start spawns an instance of prefab, and the zombie wakes in
 * OnBecameVisible, called directly from Start when enliven is set. On waking, it turns toward the
 * target: the character's x, or the car's x when MenuScript.car is set. SlowUpdate then checks the
 * distance every 0.1 seconds and switches between walking, which Update turns into movement, and
 * attacking. Touching a zombie nearer the target pauses it in Rate for a second, and touching a
 * "Person" makes it attack. Damage lowers health, and on the hit that reaches zero it pays
 * currency, places the spawned instance and blood, and destroys the zombie.
 */
using System.Collections;
using UnityEngine;

public class ZombieScript : MonoBehaviour 
{
    public float animspeed = 1.0f;
    public float speed = 1.5f;
    public float attack = 1.5f;
    public int money = 10;

    public int health = 100;

    public bool enliven;
    public GameObject prefab;    
    public Transform blood;

    /// <summary>
    /// Instance made in Start, moved to the zombie's position and activated when it dies.
    /// </summary>
    private GameObject _prefab;

    /// <summary>
    /// -1 moves left. Waking sets it to 1 when the target lies to the right, and it sets the
    /// direction of Update's step.
    /// </summary>
    private int side = -1;
    private bool visible = true;

    private float distance;
    private float unit;

    private Animator animator;


    /// <summary>
    /// Blocks further trigger reactions while the zombie is held by a Person contact or a Rate
    /// pause.
    /// </summary>
    private bool flag;
    /// <summary>
    /// Records whether SlowUpdate last chose walking, so the animator switches only when that
    /// choice changes.
    /// </summary>
    private bool check;
    private bool walk;
    private bool car;

    private AudioSource sound;

    //============================

    void Start()
    {       
        car = MenuScript.car;

        _prefab = Instantiate(prefab);

        sound = GetComponent<AudioSource>();
        animator = gameObject.GetComponent<Animator>();
        animator.speed = animspeed;

        // Cleared so the next OnBecameVisible wakes the zombie; enliven wakes it at once without
        // waiting for the renderer.
        visible = false;
        if (enliven)
        {
            OnBecameVisible();
        }
    }

    //============================

    public void OnBecameVisible()
    {
        if (!visible)
        {
            visible = true;

            if (!car)
            {
                unit = CharController.position;
            }

            else
            {
                unit = CarScript.position;
            }

            // Example: target at x 10 and zombie at x 4 gives side 1, and both the zombie and its
            // spawned instance are mirrored to face right.
            if (transform.position.x < unit)
            {
                side = 1;
                Flip();

                Vector3 temp = _prefab.transform.localScale;
                temp.x *= -1;
                _prefab.transform.localScale = temp;
            }

            animator.enabled = true; 
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            sound.enabled = true;
            // Started by name so that StopCoroutine("SlowUpdate") can stop it.
            StartCoroutine("SlowUpdate");
        }
    }

    //============================

    void OnTriggerEnter2D (Collider2D collider) 
    {
        ShotScript shot = collider.gameObject.GetComponent<ShotScript>();  
        if (shot != null)
        {
            Damage(shot.damage);
        }

        ShotWeapon weapon = collider.gameObject.GetComponent<ShotWeapon>(); 
        if (weapon != null)
        {
            Damage(weapon.damage);
        }

        // A "Car" trigger deals 500, the same as a car collision below. With the default health of
        // 100, either one kills at once.
        if (collider.gameObject.tag == "Car")
        {
            Damage(500);
        }
    }

    //============================

    void OnTriggerStay2D (Collider2D collider) 
    {
        if (collider.gameObject.tag == "Zombie" && !flag)
        {
            float target = car ? CarScript.position : CharController.position;
            // Only the zombie farther from the target along x gives way and waits in Rate.
            if (Mathf.Abs(transform.position.x - target) > Mathf.Abs(collider.gameObject.transform.position.x - target))
            {
                flag = true;
                StopCoroutine("SlowUpdate");
                walk = false;
                animator.SetBool("attack", false);
                animator.SetBool("walk", false);
                StartCoroutine(Rate()); 
            }
        }

        else if (collider.gameObject.tag == "Person" && !flag)
        {
            flag = true;
            // Stopping SlowUpdate keeps the distance check from overriding the attack state.
            StopCoroutine("SlowUpdate");
            walk = false;
            animator.SetBool("walk", false);
            animator.SetBool("attack", true); 
        }
    }

    //============================

    void OnCollisionEnter2D (Collision2D collision) 
    {
        if (collision.gameObject.tag == "Car") 
        {
            Damage(500);
        }
    }

    //============================

    void Update () 
    {
        if (walk)
        {      
            // Moves speed units per second along the local x axis, with side giving the direction.
            transform.Translate(Vector3.right * speed * Time.deltaTime * side);
        }
    }

    //============================

    IEnumerator SlowUpdate()
    {
        while(true)
        {
            if (!car)
            {
                distance = Mathf.Abs(transform.position.x - CharController.position);
            }

            else
            {
                distance = Mathf.Abs(transform.position.x - CarScript.position);
            }

            // Both tests are strict, so at exactly distance == attack neither branch runs and the
            // current state is kept.
            if (distance > attack && !check) 
            {
                check = true;
                sound.volume = 0.5f;
                walk = true;
                animator.SetBool("walk", true);
                animator.SetBool("attack", false);
            }

            else if (distance < attack && check)
            {
                check = false;
                sound.volume = 1.0f;
                walk = false; 
                animator.SetBool("attack", true);
                animator.SetBool("walk", false); 
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    //============================

    IEnumerator Rate ()
    {
        yield return new WaitForSeconds(1f);
        if (!car)
        {
            distance = Mathf.Abs(transform.position.x - CharController.position);
        }

        else
        {
            distance = Mathf.Abs(transform.position.x - CarScript.position);
        }

        // Unlike SlowUpdate, this ignores check, so the state is applied again after the pause.
        // flag is cleared only after SlowUpdate restarts.
        if (distance > attack)
        {
            check = true;
            sound.volume = 0.5f;
            walk = true;
            animator.SetBool("walk", true);
            animator.SetBool("attack", false);
        }

        else if (distance < attack)
        {
            check = false;
            sound.volume = 1.0f;
            walk = false; 
            animator.SetBool("attack", true);
            animator.SetBool("walk", false); 
        }

        StartCoroutine("SlowUpdate");
        flag = false;
    }

    //============================

    public void Damage(int damageCount)
    {
        health -= damageCount;

        // True only on the hit that crosses zero. Health 20 with damage 30 gives -10, and 20 > 0,
        // so the reward is paid; later hits find the old health already at or below zero.
        if (health <= 0 && health + damageCount > 0)
        {
            if (!car)
            {
                int stage = PlayerPrefs.GetInt("Stage");
                int sum = PlayerPrefs.GetInt("Unit");
                // The reward scales with stage: money 10 at stage 3 adds 30. In car mode it goes
                // to "Score" instead.
                PlayerPrefs.SetInt("Unit", stage * money + sum); //игровая валюта
            }

            else
            {
                int stage = PlayerPrefs.GetInt("Stage");
                int sum = PlayerPrefs.GetInt("Score");
                PlayerPrefs.SetInt("Score", stage * money + sum); //игровая валюта
            }

            _prefab.transform.position = transform.position;
            _prefab.SetActive(true);

            if (blood != null)
            {
                Instantiate(blood).position = transform.position;
            }
            Destroy(gameObject);
        }
    }

    //============================

    private void Flip()
    {
        // Переключает направление движения NPC
        Vector3 scale = transform.localScale; 
        scale.x *= -1;
        transform.localScale = scale;
    }
}
