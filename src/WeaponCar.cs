/*
 * Vehicle-mounted gun. Target sets a turn direction that FixedUpdate adds into the barrel angle.
 * Attack spawns a projectile along the barrel while ammo lasts and copies the remaining count to
 * PlayerPrefs "CarBullet".
 */
using UnityEngine;

public class WeaponCar : MonoBehaviour 
{
    public AudioClip sound;

    public GameObject weapon;
    public GameObject start;

    public Rigidbody2D shot;

    private float euler;
    private int side;
    private int bullet = 50;
    //============================

    void Start()
    {
        PlayerPrefs.SetInt("CarBullet", bullet);
    }

    //============================

    public void Target (int _side)
    {
        side = _side;
    }

    //============================

    void FixedUpdate()
    {
        // Each physics step adds side * 2 degrees, clamped to ±30. Holding side 1 from 0 reaches
        // the limit after 15 steps.
        euler += side * 2;
        euler = Mathf.Clamp(euler, -30, 30);

        weapon.transform.localRotation = Quaternion.Euler(0, 0, euler);
    }

    //============================

    public void Attack() 
    {
        if (bullet > 0)
        {
            AudioSource.PlayClipAtPoint(sound, transform.position);
            bullet = bullet - 1;

            // Each shot instantiates a new Rigidbody2D, launched at 25 units per second along the
            // barrel's right axis.
            Rigidbody2D instant = Instantiate(shot, start.transform.position, start.transform.rotation); 
            instant.velocity = weapon.transform.right * 25;
            PlayerPrefs.SetInt("CarBullet", bullet);
        }
    }
}
