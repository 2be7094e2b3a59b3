/*
 * Car dashboard and fuel logic. Each physics step burns eat fuel while CarScript.direction is
 * nonzero, turns the fuel needle, and sets a hinge motor to 80 or -80 times side depending on
 * whether the car is moving. When the fuel runs out, it stops the car through CarScript.Stop.
 * Update points the speed needle from the camera's x velocity, and OnFull toggles the wheel's Full
 * mode, doubling or halving consumption.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarPanel : MonoBehaviour 
{
public GameObject[] arrow = new GameObject[3];
public GameObject hero;
public GameObject fuelnull;
public GameObject diff;

public Sprite[] icon = new Sprite[2];

public int side = 1;
public float eat = 0.5f;

private float speed;
private float fuel;
private float direction;
private float euler;
private bool full;

private HingeJoint2D _motor;
private WheelScript wheel;

void Start ()
{
euler = arrow[1].transform.eulerAngles.z;
_motor = arrow[2].GetComponent<HingeJoint2D>();

fuel = PlayerPrefs.GetInt("Fuel");
}

public void Transfer (GameObject _wheel)
{
wheel = _wheel.GetComponent<WheelScript>();
}

void FixedUpdate ()
{ 
 if (fuel < 15)
   fuelnull.SetActive(true);

 if (fuel > 0)
   {
    direction = CarScript.direction;

    if (direction != 0)
       {
        // Burn is per fixed step: at the default 0.02 s step and eat 0.5, 110 fuel lasts 220
        // steps, about 4.4 s of driving.
        fuel -= eat;
       }

      // The needle sits at its start angle minus the remaining fuel in degrees, e.g. 100 fuel
      // turns it 100 degrees from the start.
      arrow[1].transform.rotation = Quaternion.Euler(0, 0, euler - fuel);
   }
  else
    {
     hero.GetComponent<CarScript>().Stop();
     // Zeroing direction here makes the motor below run at its idle speed.
     direction = 0;
    }

 if (direction == 0)
   {
    JointMotor2D motor = _motor.motor;
    motor.motorSpeed = -80 * side;
    _motor.motor = motor;
   }
  else
    {
     JointMotor2D motor = _motor.motor;
     motor.motorSpeed = 80 * side;
     _motor.motor = motor;
    }
}

public void OnFull () 
{
 if (!full)
    {
     // Nothing toggles until Transfer has supplied a wheel.
     if(wheel != null)
      {
       diff.GetComponent<Image>().sprite = icon[0];
       wheel.Full();
       eat *= 2;
       full = true;
      }
    }
   else
   {
    if(wheel != null)
      {
        diff.GetComponent<Image>().sprite = icon[1];
        wheel.Full();
        eat /= 2;
        full = false;
      }
   }
}

void Update () 
{
 speed = Camera.main.velocity.x;
 // E.g. 5 units/s gives -90 degrees; standing still gives -40.
 arrow[0].transform.rotation = Quaternion.Euler(0, 0, Mathf.Abs(speed) * -10 - 40);
}

}
