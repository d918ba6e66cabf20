/*
 * Runs an intro splash as a timed state machine: wait for the initial delay, fade the sprite in
 * along a curve while starting the attached audio, hold it, fade it out with the same curve
 * reversed, then load the next scene. A state requested through m_next takes effect on the
 * following frame, which resets the timer.
 */
using UnityEngine;

public class IntroFlowScript : MonoBehaviour
{
	public UISprite m_VelsaNorSprite;

	public float m_introDuration=3.0f;		// 3.0f might be good
	public float m_fadeDuration=1.0f;
	public float m_activeDuration=1.0f;

	enum state
	{
		none
		,wait
		,fadingin
		,active
		,fadingout
		,complete
	};

	public string m_nextScene;
	public float m_initialDelay;

	float m_timer;
	state m_current;
	state m_next;

	public AnimationCurve m_fadeCurve;

	// Use this for initialization
	void Start ()
	{
		m_current=state.none;
		m_next=state.wait;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Screen.showCursor=false;
		Screen.lockCursor=true;

		// A new state starts with its timer at zero; the frame that switches does not add
		// deltaTime.
		if(m_current!=m_next)
		{
			m_current=m_next;
			m_timer=0.0f;

			if(m_current==state.fadingin)
			{
				// start any audio
				this.GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			m_timer+=Time.deltaTime;
		}

		float alpha=1.0f;

		switch(m_current)
		{
			case state.wait:
				if(m_timer>m_initialDelay)
					m_next=state.fadingin;
			break;
			case state.fadingin:
			{
				float progress=m_timer/m_fadeDuration;
				if(progress>1.0f)
				{
					m_next=state.active;
					alpha=1.0f;
				}
				else
				{
					alpha=m_fadeCurve.Evaluate(progress);							
				}
				m_VelsaNorSprite.alpha=alpha;
			}
			break;
			case state.active: 
				if(m_timer>m_activeDuration)
					m_next=state.fadingout;
			break;
			case state.fadingout:
			{
				float progress=m_timer/m_fadeDuration;
				if(progress>1.0f)
				{
					m_next=state.complete;
					alpha=0.0f;
				}
				else
				{
					// Fade-out samples the curve from 1 down to 0, mirroring the fade-in.
					alpha=m_fadeCurve.Evaluate(1.0f-progress);							
				}
				m_VelsaNorSprite.alpha=alpha;
			}
			break;
			case state.complete:
				Application.LoadLevel(m_nextScene);
			break;
		}
	}
}
