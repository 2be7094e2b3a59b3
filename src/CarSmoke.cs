/*
 * Plays the exhaust particles while CarScript.direction is nonzero and stops them at idle; flag
 * keeps them from restarting each step. When the joint breaks, it stops the particles, makes each
 * active engine smoke unless duble is set, and removes itself.
 */
using UnityEngine;

public class CarSmoke : MonoBehaviour 
{
public bool duble;

public ParticleSystem particles;
public EngineScript[] engine = new EngineScript[2];

private bool flag;
private int unit;

void FixedUpdate ()
{
unit = CarScript.direction;

if (unit != 0 && !flag)
	{
		flag = true;
		particles.Play();
	}
else if (unit == 0 && flag)
	{
		flag = false;
		particles.Stop();
    }
}

void OnJointBreak2D () 
{
 particles.Stop();

 if (!duble)
     {
      for (int i = 0; i < engine.Length; i ++)
          if (engine[i].gameObject.activeSelf) engine[i].Smoke();
     }

 Destroy(this);
}

}
