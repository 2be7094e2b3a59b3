/*
 * Powers a wheel's hinge motors and spawns ground effects at its contacts. Start picks speed and
 * torque from PlayerPrefs. When working is off, Start halves the torque and hands the wheel to the
 * tagged CarPanel; it can also start SlowUpdate. FixedUpdate marks the wheel as spinning when
 * angular speed / 150 exceeds horizontal speed, and while working it applies CarScript.direction
 * to the motors. OnCollisionStay2D chooses solid, soft or dust effects from that mark, the ground
 * layer and the speed. Full toggles working.
 */
using System.Collections;
using UnityEngine;

public class WheelScript : MonoBehaviour 
{
    public bool slowUpdate;
    public bool working;
    public int rate = 1000;

    private HingeJoint2D[] _motor;

    private PoolSolid solid;
    private PoolSoft soft;
    private PoolDust dust;

    private float unit;
    private float speed;
    private float force;
    private float state;

    private bool back;
    private bool foward;
    private bool flag;

    private Rigidbody2D body;
    /// <summary>
    /// contact, rot and pos are scratch fields reused on every collision callback.
    /// </summary>
    private ContactPoint2D contact;
    private Quaternion rot;
    private Vector3 pos;

    //============================

    void Start()
    {
        solid = PoolSolid.solid;
        soft = PoolSoft.soft;
        dust = PoolDust.dust;

        _motor = GetComponents<HingeJoint2D>();

        int check = PlayerPrefs.GetInt("SetPart2");
        if (check == 1)
        {
            speed = rate;
        }
        else if (check == 2)
        {
            // Tier 2 here is rate * 1.2, for example 1200 with the default rate.
            speed = rate * 1.2f;
        }
        else
        {
            speed = 0;
        }

        body = GetComponent<Rigidbody2D>();
        force = PlayerPrefs.GetFloat("Force");

        if (!working)
        {
            GameObject panel = GameObject.FindGameObjectWithTag("Panel");
            if (panel != null)
            {
                panel.GetComponent<CarPanel>().Transfer(gameObject);
            }

            // A wheel that isn't driven at start gets half the stored torque. Full later drives it
            // with this halved value.
            force /= 2;
        }

        if (slowUpdate)
        {
            StartCoroutine(SlowUpdate());
        }
    }

    //============================

    // ТОЛЬКО для колес с рандомным полом !!!
    IEnumerator SlowUpdate()
    {
        // Fetches the static pool references again each second, so a pool replaced after Start is
        // picked up within a second.
        while (true)
        {
            yield return new WaitForSeconds(1);
            solid = PoolSolid.solid;
            soft = PoolSoft.soft;
            dust = PoolDust.dust;
        }

    }

    //============================

    void FixedUpdate()
    {
        state = Mathf.Abs(body.velocity.x);

        // angularVelocity is in degrees per second. For example, 600 gives 4, so any horizontal
        // speed below 4 marks the wheel as spinning.
        if ((Mathf.Abs(body.angularVelocity) / 150) > state)
        {
            flag = true;
        }

        else 
        {
            flag = false;
        }

        if (working)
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

            // Zero input calls Brake on every step, while non-zero input calls Move only when the
            // direction changes.
            if (unit == 0)
            {
                Brake();
                back = false;
                foward = false;
            }
        }
    }

    //============================

    void OnCollisionStay2D (Collision2D collision) 
    {
        if (collision.gameObject.layer == 13 && flag)
        {
            // Only the first contact point is used; its normal orients the spawned effect.
            contact = collision.contacts[0];
            rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            pos = contact.point;

            solid.Add(pos, rot);
        }

        else if (collision.gameObject.layer == 18 && flag)
        {
            contact = collision.contacts[0];
            rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            pos = contact.point;

            soft.Add(pos, rot);
        }

        else if (collision.gameObject.layer == 18 && state > 2 && !flag)
        {
            contact = collision.contacts[0];
            rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            pos = contact.point;

            dust.Add(pos, rot);
        }
    }

    //============================

    void OnJointBreak2D()
    {
        flag = false;
        // Removes only this component; the wheel object and its remaining joints stay in the
        // scene.
        Destroy(this);
    }

    //============================

    void Move()
    {
        foreach (var joint in _motor)
        {
            JointMotor2D jointMotor = joint.motor;

            jointMotor.motorSpeed = speed * unit; //Определяем текущую скорость
            jointMotor.maxMotorTorque = force; //Определяем макс. крутящий момент
            joint.motor = jointMotor;
            joint.useMotor = true;
        }
    }

    void Brake ()
    {
        foreach (var joint in _motor)
        {
            JointMotor2D jointMotor = joint.motor;
            joint.motor = jointMotor;
            joint.useMotor = false;
        }
    }

    /// <summary>
    /// Flips working. Switching on applies Move with the last unit read, and switching off releases
    /// the motors through Brake.
    /// </summary>
    public void Full ()
    {
        working = !working;
        if (working)
        {
            Move();
        }

        else
        {
            Brake();

        }
    }
}
