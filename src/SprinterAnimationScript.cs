/*
 * Blends walk and run animations by the player's speed: below the walk end speed only walk plays,
 * scaled up to 1.3x; between the thresholds the weights cross-fade at normal rate; above the run
 * start speed only run plays, faster as speed rises.
 */
using UnityEngine;

public class SprinterAnimationScript : MonoBehaviour
{
	AnimationState state_walk;
	AnimationState state_run;

	public float m_walkEndSpeed=4.0f;
	public float m_runStartSpeed=8.0f;

	// Use this for initialization
	void Start ()
	{	
		animation["SprinterAnim-Walk"].layer=1;
		animation["SprinterAnim-Run"].layer=0;

        state_walk=animation["SprinterAnim-Walk"];
        state_run=animation["SprinterAnim-Run"];

        animation.Play("SprinterAnim-Walk");
        animation.Play("SprinterAnim-Run");
	}

	// Update is called once per frame
	void Update ()
	{	
		float speed=PlayerScript.m_instance.getSpeed();
		
		if(speed<m_walkEndSpeed)
		{
			float walk=speed/m_walkEndSpeed;
			float walkspeed=walk*1.3f;
			state_walk.speed=walkspeed;
			state_run.speed=walkspeed;
				
			state_walk.weight=1.0f;
			state_run.weight=0.0f;
		}
		else if(speed<m_runStartSpeed)
		{
			float runspeed=1.0f;
			state_walk.speed=runspeed;
			state_run.speed=runspeed;
				
			// With defaults, speed 6 gives run = (6-4)/(8-4) = 0.5, an even blend.
			float run=(speed-m_walkEndSpeed)/(m_runStartSpeed-m_walkEndSpeed);
				
			state_walk.weight=1.0f-run;
			state_run.weight=run;
		}
		else 
		{
			float speedfactor=1.0f+(speed-m_runStartSpeed)/10.0f;
			// Playback rate caps at 1.5, reached at a speed of 13 with defaults.
			speedfactor=Mathf.Clamp(speedfactor,0.0f,1.5f);
				
			float runspeed=speedfactor;
			state_walk.speed=runspeed;
			state_run.speed=runspeed;
				
			state_walk.weight=0.0f;
			state_run.weight=1.0f;
		}
	}
}
