/*
 * Runs the race-start sequence: begin shows the starter UI with a fade, the label shows SET once
 * m_setTime passes, and after a random delay between the minimum and maximum durations isComplete
 * turns true and GO! shows, with the UI fading out m_goDuration later.
 */
using UnityEngine;

public class StarterScript : MonoBehaviour
{
	public static StarterScript m_instance;

	public UILabel m_starterLabel;

	bool m_active;

	bool m_beginRequest;

	bool m_complete;

	public UIFadeScript m_starterUIFade;

	public float m_setTime;

	float m_timer;

	public float m_minimumStarterDuration=4.0f;
	public float m_maximumStarterDuration=5.0f;
	float m_starterDuration=4.0f;
	public float m_goDuration=1.0f;

	void Awake()
	{
		m_instance=this;
	}

	// Use this for initialization
	void Start ()
	{
		m_active=false;
		m_timer=0.0f;

		// invoke the starter delay
		m_starterDuration=Random.Range(m_minimumStarterDuration,m_maximumStarterDuration);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_beginRequest)
		{
			m_beginRequest=false;
			m_active=true;
			m_starterUIFade.requestFadeUp();
			m_timer=0.0f;
		}

		if(m_active)
		{	
			float oldtime=m_timer;
			m_timer+=Time.deltaTime;

			// Each timed event fires only on the frame the timer crosses its mark, found by
			// comparing the old and new times.
			if(oldtime<m_setTime && m_timer>=m_setTime)
			{
				m_starterLabel.text="SET";
			}

			if(m_complete)
			{
				m_starterLabel.text="GO!";

				if(oldtime<(m_starterDuration+m_goDuration) && m_timer>=(m_starterDuration+m_goDuration))
					m_starterUIFade.requestFadeDown();
			}

			// Set after the GO check, so GO! appears from the next frame.
			if(oldtime<m_starterDuration && m_timer>=m_starterDuration)
				m_complete=true;
			
		}
	}

	public void begin()
	{
		m_beginRequest=true;
		gameObject.SetActive(true);
	}

	public bool isComplete()
	{
		return m_complete;
	}
}
