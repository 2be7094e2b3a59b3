/*
 * Player character controller. Start reads Armor and Dress, spawns the dress prefab for the
 * character chosen by Color, places it using that character's height table, and hands its Weapon
 * the bullet display and pools. FixedUpdate turns Move input into horizontal speed, flips the
 * sprite, drives the walk and ground animations and the footstep source, and probes for ground.
 * Damage drains armor before health; at zero health it disables the controls, shows the blood
 * panel, slows time and reloads the character's scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class CharController : MonoBehaviour 
{
/// <summary>
/// Other scripts read the facing (1 or -1) and x position from these statics; Awake resets
/// direction because statics persist across scene loads.
/// </summary>
public static int direction = 1;
public static float position;

[SerializeField]
private LayerMask WhatIsGround;

public AudioClip dead;
public Transform GroundCheck;
public GameObject armorShow;
public GameObject healthShow;
public GameObject buttons;
public GameObject bloodPanel;
public GameObject bulletShow;
public GameObject sound;
public GameObject part;

public Poolbox[] pack = new Poolbox[4];
public float[] posJoe = new float[7];
public float[] posAmy = new float[6];
public GameObject[] dressJoe = new GameObject[7];
public GameObject[] dressAmy = new GameObject[6];

private int _direction;
private int health = 100;
private int armor;
/// <summary>
/// _down multiplies the speed: 1 normally and 0 while crouched, so Down also stops horizontal
/// movement.
/// </summary>
private int _down = 1;

private bool facing = true;
private bool check;
private bool _check;
private bool stop;

private int unit;

private Animator animator;
private Rigidbody2D rb2d;
private AudioClip knock;

void Awake()
{
direction = 1;
}

void Start () 
{
armor = PlayerPrefs.GetInt("Armor");
armorShow.GetComponent<Text>().text = armor.ToString();
healthShow.GetComponent<Text>().text = health.ToString();

unit = PlayerPrefs.GetInt("Color");

if (unit == 0)
   {
    int _unit = PlayerPrefs.GetInt("Dress");
    part = Instantiate(dressJoe[_unit]);
    part.transform.parent = transform;
    part.transform.localPosition = new Vector3(0, posJoe[_unit], 0);
    animator = part.GetComponent<Animator>();
    part.GetComponent<Weapon>().Transfer(bulletShow, pack);
   }
  else
    {
     int _unit = PlayerPrefs.GetInt("Dress");
     part = Instantiate(dressAmy[_unit]);
     part.transform.parent = transform;
     part.transform.localPosition = new Vector3(0, posAmy[_unit], 0);
     animator = part.GetComponent<Animator>();
     part.GetComponent<Weapon>().Transfer(bulletShow, pack);
    }

rb2d = GetComponent<Rigidbody2D>();
// The landing clip comes from the static Manager.hit.
knock = Manager.hit;

}

public void Move(int input)
{
_direction = input;
}

void FixedUpdate () 
{
// E.g. input -1 while standing gives x velocity -3; y velocity is kept, so jumps and falls are
// unaffected.
rb2d.velocity = new Vector2 (3 * _direction * _down, rb2d.velocity.y);

if (_direction < 0 && facing)
 {
  Flip();
  direction = -1;
 }

if (_direction > 0 && !facing)
 {
  Flip();
  direction = 1;
 }

// _check records whether walking is active, so the animator and footstep source change only on
// transitions; walking needs ground contact and nonzero input, and footsteps play only when Music
// is 1.
if (check && _direction != 0 && !_check)
  {
   _check = true;
   if (PlayerPrefs.GetInt("Music") == 1) GetComponent<AudioSource>().enabled = true;
   animator.SetBool("Walk", true);
  }
else if (!check && _check || _direction == 0 && _check)
  {
   _check = false;
   animator.SetBool("Walk", false);
   GetComponent<AudioSource>().enabled = false;
  }

// The character is grounded when any WhatIsGround collider lies within 0.1 of GroundCheck; landing
// plays the knock clip once.
Collider2D[] group = Physics2D.OverlapCircleAll(GroundCheck.position, 0.1f, WhatIsGround);

if (group.Length < 1 && check)
  {
   check = false;
   animator.SetBool("Ground", false);
  }
else if (group.Length >= 1 && !check)
  {
   check = true;
   animator.SetBool("Ground", true);
   AudioSource.PlayClipAtPoint(knock, transform.position);
  }
}

void Update () 
{
 position = transform.position.x;
}

public void Flip ()
{
facing = !facing;

Vector3 scale = part.transform.localScale;
// Only the spawned dress is mirrored, not this object's own transform.
scale.x *= -1;

part.transform.localScale = scale;
}

public void Jump () 
{
// check is the grounded flag from the last physics step, so jumping works only on the ground.
if (check)
  {
   rb2d.velocity = new  Vector2(rb2d.velocity.x, 5);
  }
}

public void Down (bool down)
{
 if (down)
   {
    _down = 0;
    animator.SetBool("Set", true);
   }
  else
    {
     _down = 1;
     animator.SetBool("Set", false);
    }
}

public void Attack ()
{
 part.GetComponent<Weapon>().Attack();
}

public void Select (int num)
{
 part.GetComponent<Weapon>().Select(num);
}
 
void OnTriggerEnter2D(Collider2D otherCollider)
{
     // Only triggers that carry ShotZombie deal damage.
     ShotZombie shot = otherCollider.gameObject.GetComponent<ShotZombie>();
     if (shot != null) 
        {
         Damage(shot.damage);
        }
}

public void Damage(int damageCount)
{
// While any armor is left, the whole hit goes to armor, e.g. armor 5 and damage 20 leave armor 0
// and health unchanged.
if (armor > 0)
  {
   armor = Mathf.Clamp (armor - damageCount, 0, 200);
   armorShow.GetComponent<Text>().text = armor.ToString();
  }
 else
  {
   health = Mathf.Clamp (health - damageCount, 0, 100);
   healthShow.GetComponent<Text>().text = health.ToString();
  }

  // stop makes the death sequence run once even if more hits arrive.
  if(health == 0 && !stop)
   {
    stop = true;
    sound.GetComponent<AudioSource>().enabled = false;   
    AudioSource.PlayClipAtPoint(dead, transform.position);     
    buttons.SetActive(false);
    bloodPanel.SetActive(true);
    part.GetComponent<Weapon>().Dead();
    Down(true);
    // At time scale 0.5 the one-second wait below takes about two real seconds.
    Time.timeScale = 0.5f;
    StartCoroutine(SlowUpdate());
   }

}

IEnumerator SlowUpdate ()
{
 yield return new WaitForSeconds(1f);
 // Time scale carries over between scenes, so it is restored before loading.
 Time.timeScale = 1;

if (unit == 0)
    {
     SceneManager.LoadScene("Joe");
    }
  else
    {
     SceneManager.LoadScene("Amy");
    }
}

}
