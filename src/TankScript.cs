/*
 * Drives every HingeJoint2D motor on this object from the shared CarScript.direction input. Start
 * reads the motor torque and a speed tier from PlayerPrefs. Each frame, Update compares the sign
 * of the input with the foward and back latches, so Move is re-applied only when the direction
 * changes. A zero input calls Brake on every frame. Move and Brake both loop over the joint array
 * cached in Start.
 */
using UnityEngine;

public class TankScript : MonoBehaviour
{

    /// <summary>
    /// Filled once in Start with every HingeJoint2D on this object; Move and Brake write to all of
    /// them.
    /// </summary>
    private HingeJoint2D[] _motor;  // Получаем ссылку на двигатель

    private float unit;
    private float rot;
    private float vel;
    private bool dust;
    /// <summary>
    /// back and foward record the last direction applied, so a held input doesn't rewrite the
    /// motors every frame.
    /// </summary>
    private bool back;
    private bool foward;
    private float speed;

    private float force;

    public bool flag;
    public int rate = 1000;

    //============================

    float _speed;

    void Start()
    {
        force = PlayerPrefs.GetFloat("Force");

        _motor = GetComponents<HingeJoint2D>(); 

        // Tier 1 gives rate, and tier 2 gives rate * 1.5, which is 1500 with the default rate of
        // 1000. Any other value gives 0, including the 0 that GetInt returns for a missing key.
        int check = PlayerPrefs.GetInt("SetPart2");
        if (check == 1)
        {
            speed = rate;
        }
        else if (check == 2)
        {
            speed = rate * 1.5f;
        }
        else
        {
            speed = 0;
        }
    }

    void Update()
    {
        if (flag)
        {
            unit = CarScript.direction;

            // Switching between forward and back flips both latches, so the next change of sign
            // runs Move again with the new unit.
            if (unit > 0 && !foward)
            {
                Move();
                back = false;
                foward = true;
            }

            if (unit < 0 && !back)
            {
                Move();
                back = true;
                foward = false;
            }

            if (unit == 0)
            {
                Brake();
                back = false;
                foward = false;
            }
        }

        else
        {
            unit = CarScript.direction;

            if (unit > 0 && !foward)
            {
                Move();
                back = false;
                foward = true;
            }

            if (unit < 0 && !back)
            {
                Move();
                back = true;
                foward = false;
            }

            if (unit == 0)
            {
                Brake();
                back = false;
                foward = false;
            }
        }
    }

    //============================

    void Move()
    {
        foreach (var joint in _motor)
        {
            JointMotor2D jointMotor = joint.motor;

            // unit carries the sign, so a negative direction gives the same speed in reverse.
            jointMotor.motorSpeed = speed * unit; //Определяем текущую скорость
            jointMotor.maxMotorTorque = force; //Определяем макс. крутящий момент
            // JointMotor2D is a struct, so the edited copy must be assigned back before the joint
            // uses it.
            joint.motor = jointMotor;
            joint.useMotor = true;
        }
    }

    //============================

    void Brake()
    {
        foreach (var joint in _motor)
        {
            JointMotor2D jointMotor = joint.motor;
            jointMotor.motorSpeed = 0;
            joint.motor = jointMotor;
            joint.useMotor = false;
        }
    }
}
