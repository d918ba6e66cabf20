/*
 * Turns alternating left and right presses into a 0-100 power value that drains over time, eases
 * towards its target and drives the bar's fill amount.
 */
using UnityEngine;

public class PowerBarScript : MonoBehaviour
{
	public static PowerBarScript m_instance;

	public UISprite m_powerBarUI;
	public float m_powerLossPerSecond=40.0f;
	public float m_powerGainPerStep=20.0f;
	public float m_powerInertia=0.1f;

	public bool m_active;
	float m_power;
	int m_lastControl;

	void Awake()
	{
		m_instance=this;

		m_active=false;
		m_power=0.0f;
	}

	void Update()
	{
		bool controlPressed=false;

		if(m_active)
		{
			// Only a press on the side opposite the last counted one adds power; the first press
			// may be either side, and repeating a side earns nothing.
			if(m_lastControl==0)
			{
				if(PlayerControlScript.m_instance.wasControlPressed(PlayerControlScript.ControlType.left))
				{
					controlPressed=true;
					m_lastControl=-1;
				}
				// When left and right arrive in the same first frame, this later check leaves
				// m_lastControl at 1.
				if(PlayerControlScript.m_instance.wasControlPressed(PlayerControlScript.ControlType.right))
				{
					controlPressed=true;
					m_lastControl=1;
				}
			}
			else if(m_lastControl<0)
			{
				if(PlayerControlScript.m_instance.wasControlPressed(PlayerControlScript.ControlType.right))
				{
					controlPressed=true;
					m_lastControl=1;
				}
			}
			else if(m_lastControl>0)
			{
				if(PlayerControlScript.m_instance.wasControlPressed(PlayerControlScript.ControlType.left))
				{
					controlPressed=true;
					m_lastControl=-1;
				}
			}
		}

		float targetPower=m_power;

		targetPower-=Time.deltaTime*m_powerLossPerSecond;

		if(controlPressed)
		{			
			targetPower+=m_powerGainPerStep;
		}

		// Drain and gain are clamped to the bar's range before easing.
		targetPower=Mathf.Clamp(targetPower,0.0f,100.0f);

		m_power=GlobalUtilityScript.MoveTowardsValue(targetPower,m_power,Time.deltaTime,m_powerInertia);
	
		m_powerBarUI.fillAmount=m_power/100.0f;
	}

	public float getPower()
	{
		return m_power;
	}

	public float getPower01()
	{
		return Mathf.Clamp01(m_power/100.0f);
	}
}
