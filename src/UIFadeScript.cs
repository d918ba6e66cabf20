/*
 * Fades a UI widget's alpha along a curve between hidden and shown. Requests set flags and
 * reactivate the object; Update acts on them only from the matching settled state, runs the fade
 * over its duration, and moves to the next state a frame later. Reaching the faded-down state
 * deactivates the object.
 */
using UnityEngine;

public class UIFadeScript : MonoBehaviour
{
	UIWidget m_widget;
	public bool m_startOn;
	public AnimationCurve m_fadeCurve;
	float m_progress;
	public float m_fadeUpDuration=0.6f;
	public float m_fadeDownDuration=0.6f;

	private enum State
	{
		none,
		fading_up,
		fading_down,
		faded_up,
		faded_down
	}
	bool m_fadeUpRequest;
	bool m_fadeDownRequest;
	State m_currentState;
	State m_nextState;
	float m_stateTimer;

	void Awake()
	{
		m_widget=gameObject.GetComponent<UIWidget>();

		// The starting state matches the alpha set here, so no fade plays at start.
		if(m_startOn)
		{
			m_widget.color=new Color(m_widget.color.r,m_widget.color.g,m_widget.color.b,1.0f);
			m_currentState=State.faded_up;
			m_nextState=State.faded_up;
		}
		else
		{
			m_widget.color=new Color(m_widget.color.r,m_widget.color.g,m_widget.color.b,0.0f);
			m_currentState=State.faded_down;
			m_nextState=State.faded_down;
		}
	}


	// Update is called once per frame
	void Update ()
	{
		if(m_currentState!=m_nextState)
		{
			m_currentState=m_nextState;
			m_stateTimer=0.0f;

			if(m_currentState==State.faded_down)
			{
				// Deactivating stops further updates until a request reactivates the object.
				gameObject.SetActive(false);
			}
		}
		else
		{
			m_stateTimer+=Time.deltaTime;
		}
		bool updateFade=false;

		switch(m_currentState)
		{
			case State.fading_up:
				m_progress=m_stateTimer/m_fadeUpDuration;
				if(m_progress>1.0f)
				{
					m_progress=1.0f;
					m_nextState=State.faded_up;
				}
				updateFade=true;

				break;
			case State.fading_down:
				m_progress=m_stateTimer/m_fadeDownDuration;
				if(m_progress>1.0f)
				{
					m_progress=1.0f;
					m_nextState=State.faded_down;
				}
				// Fading down runs progress from 1 to 0, so the same curve serves both directions.
				m_progress=1.0f-m_progress;
				updateFade=true;

				break;
			case State.faded_up:
			// A request made mid-fade stays pending and is handled once the fade settles.
			if(m_fadeDownRequest)
			{
				m_fadeDownRequest=false;
				m_nextState=State.fading_down;
				}
				break;
			case State.faded_down:
				if(m_fadeUpRequest)
				{
					m_fadeUpRequest=false;
					m_nextState=State.fading_up;
				}
				break;

		}

		if(updateFade)
		{
			m_widget.color=new Color(m_widget.color.r,m_widget.color.g,m_widget.color.b,m_fadeCurve.Evaluate(m_progress));
		}
	}

	public void requestFadeUp()
	{
		m_fadeUpRequest=true;
		gameObject.SetActive(true);
    }

	public void requestFadeDown()
	{
		m_fadeDownRequest=true;
		gameObject.SetActive(true);
	}
}
