/*
 * Player car controller. Start spawns the body chosen by Color, welds it on with a FixedJoint2D,
 * picks the engine clip and disables itself if SetPart0 is 0. Each physics step resolves the Gas
 * and Brake flags into the static direction (1, -1 or 0) that CarPanel and CarSmoke read. Engine
 * pitch follows speed, within limits that rise while driving. position publishes the x coordinate
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarScript : MonoBehaviour 
{
public AudioClip[] noise = new AudioClip[2];
public GameObject[] car = new GameObject[2];

public static int direction;
public static float position;

private bool brake;
private bool engine;
private bool gas;

private WeaponCar weapon;
private AudioSource sound;
private Rigidbody2D body;

private float minrot;
private float maxrot;

void Start () 
{
int unit = PlayerPrefs.GetInt("Color");
GameObject obj = Instantiate(car[unit]);
obj.transform.parent = this.gameObject.transform;
obj.transform.position = this.gameObject.transform.position;
gameObject.GetComponent<FixedJoint2D>().connectedBody = obj.GetComponent<Rigidbody2D>();
  
weapon = obj.GetComponent<WeaponCar>();
    
 sound = GetComponent<AudioSource>();
 sound.clip = noise[unit];
 body = GetComponent<Rigidbody2D>();

if (PlayerPrefs.GetInt("SetPart0") == 0)
   {
    direction = 0;
    sound.enabled = false;
    this.enabled = false;
   }
 else
   sound.Play();
}

public void Gas (bool _gas)
{
 gas = _gas;
}

public void Brake (bool _brake)
{
 brake = _brake;
}

void FixedUpdate () 
{
 if (direction != 0)
   {
    // The limits change by 0.05 per step, e.g. maxrot climbs from 1 to 3 over 40 driving steps;
    // minrot starts at 0 and is clamped to 0.5 on the first step.
    minrot = Mathf.Clamp(minrot + 0.05f, 0.5f, 1f);
    maxrot = Mathf.Clamp(maxrot + 0.05f, 1f, 3f);
   }
  else
    {
     minrot = Mathf.Clamp(minrot - 0.05f, 0.5f, 1f);
     maxrot = Mathf.Clamp(maxrot - 0.05f, 1f, 3f);
    }

 // E.g. speed 9 gives pitch 1.5, which is kept only once maxrot has ramped past it.
 sound.pitch = Mathf.Clamp(Mathf.Abs(body.velocity.x) / 6, minrot, maxrot);

  // Gas alone means forward, brake alone or both together mean reverse, and neither means idle;
  // the direction checks in the first two cases only skip redundant writes.
  if (gas == true && brake == false && direction != 1)
   { direction = 1;}
  else if (gas == false && brake == true && direction != -1)
   { direction = -1;}
  else if (gas == true && brake == true)
    { direction = -1;}
  else if (gas == false && brake == false)
    { direction = 0;}
}

void Update () 
{
 position = transform.position.x;
}

public void Target (int side)
{
 if (weapon != null)
     weapon.Target(side);
}

public void Attack ()
{
 weapon.Attack();
}

public void Stop () 
{
// Disabling the component stops FixedUpdate, so later input no longer changes direction.
direction = 0;
sound.enabled = false;
this.enabled = false;
}

}
