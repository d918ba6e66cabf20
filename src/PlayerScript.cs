/*
 * Advances the runner once activated: the power bar's 0-100 value sets a target speed, the speed
 * eases towards it, and distance accumulates until it passes 100, marking the run finished. It
 * also formats elapsed time and distance into optional labels.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
	public static PlayerScript m_instance;

	public UILabel m_timeLabel;
	public UILabel m_distanceLabel;

	public float m_maximumSpeed=10.0f;
	
	float m_distance;
	float m_time;
	bool m_active;
	bool m_finished;
	float m_speed;

	public PowerBarScript m_powerBar;

	void Awake()
	{
		m_instance=this;
	}
	
	// Use this for initialization
	void Start ()
	{
		m_distance=0.0f;
		m_time=0.0f;
		m_speed=0.0f;
		m_active=false;
		m_finished=false;
	}

	void Update ()
	{
		if (m_active)
		{
			// update time, update distance        
			float powerFraction=m_powerBar.getPower()/100.0f;
			powerFraction=Mathf.Clamp01(powerFraction);
			float targetSpeed=powerFraction*m_maximumSpeed;
			
			if(!m_finished)
			{
				m_time+=Time.deltaTime;
			}
				
			// move the speed value towards the power bar value, by whatever methodolgy we want, but this seems appropriate
			m_speed=GlobalUtilityScript.MoveTowardsValue(targetSpeed,m_speed,Time.deltaTime,0.2f);
			
			m_distance+=m_speed*Time.deltaTime;		
			
			// Movement continues after finishing; only the clock stops, and the distance label
			// then shows a fixed 100.00m.
			if(m_distance>100)
			{
				m_finished=true;
			}
			
		}
		
		if(m_timeLabel)
		{
			int timeMS=(int)(m_time*1000);
			// Time is capped at 100 minutes and minutes show at most 99; for example 75.5 seconds
			// gives 75500 ms, shown as 01:15.50.
			timeMS=Mathf.Clamp(timeMS,0,100*1000*60);
			
			int minutes=(timeMS/(1000*60));
			if(minutes>99)
				minutes=99;
			int seconds=(timeMS/1000)%60;
			int hundredths=(timeMS/10)%100;
			
			m_timeLabel.text=string.Format("{0:00}:{1:00}.{2:00}",minutes,seconds,hundredths);
		}
		
		if(m_distanceLabel)
		{
			m_distanceLabel.text=string.Format("{0:0.00}m",m_finished?100.0f:m_distance);
		}
	}

	public float getDistance()
	{
		return m_distance;
	}

	public bool isFinished()
	{
		return m_finished;
	}

	public void activate()
	{
		m_active=true;
	}

	public float getSpeed()
	{
		return m_speed;
	}

}
