/*
 * Scores a timed event: StartEvent picks the target from the selection and resets labels, activate
 * starts a real-time clock, and each frame then accumulates points in proportion to power. Points
 * are released in fixed chunks, each spawning a floating marker, until the target is reached, when
 * the clock stops and a faster time is stored as the best for that target in PlayerPrefs.
 */
using UnityEngine;

public class ScoringSystemScript : MonoBehaviour
{
	public static ScoringSystemScript m_instance;
	public GameObject m_spawnPositionGO;
	public UILabel m_scoreLabel;
	public UILabel m_timeLabel;
	public UILabel m_bestTimeLabel;
	public UILabel m_targetLabel;
	int m_score=0;
	float m_scorePot=0;

	public int m_scoreReleaseThreshold=100;

	public float m_pointsPerSecondForFullPower=100;

	public int m_targetScore=10000;
	/// <summary>
	/// 1000000 acts as the no-record value for every best time, both as the field default and as
	/// the PlayerPrefs fallback.
	/// </summary>
	float m_bestTime=1000000.0f;
	float m_bestTime10000=1000000.0f;
	float m_bestTime100000=1000000.0f;
	float m_bestTime1000000=1000000.0f;
	public bool m_complete=false;
	bool m_newRecord=false;

	bool m_active;

	float m_startTime;

	void Awake()
	{
		m_instance=this;
		m_bestTime10000=PlayerPrefs.GetFloat("best_time10000",1000000.0f);
		m_bestTime100000=PlayerPrefs.GetFloat("best_time100000",1000000.0f);
		m_bestTime1000000=PlayerPrefs.GetFloat("best_time1000000",1000000.0f);
	}

	public float getTimeForTarget(TargetSelectScript.Selection target)
	{
		switch(target)
		{
			case TargetSelectScript.Selection.target10000: return m_bestTime10000;
			case TargetSelectScript.Selection.target100000: return m_bestTime100000;
			case TargetSelectScript.Selection.target1000000: return m_bestTime1000000;
		}
		// Selection.none falls through to the no-record value.
		return 1000000.0f;
	}

	public void StartEvent()
	{
		m_bestTime=1000000.0f;
		switch(TargetSelectScript.m_instance.getSelection())
		{
			case TargetSelectScript.Selection.target10000: m_bestTime=m_bestTime10000;m_targetScore=10000;
			break;
			case TargetSelectScript.Selection.target100000: m_bestTime=m_bestTime100000;m_targetScore=100000;
			break;
			case TargetSelectScript.Selection.target1000000: m_bestTime=m_bestTime1000000; m_targetScore=1000000;
			break;
		}

		m_score=0;
		m_scorePot=0;
		m_active=false;
		m_complete=false;
		m_newRecord=false;
		
		m_scoreLabel.text="0";
		m_timeLabel.text="00:00.00";
		
		m_bestTimeLabel.text=GlobalUtilityScript.timeToString(m_bestTime,999999.0f);
		m_targetLabel.text=string.Format("{0:#,###,###.##}",m_targetScore);
	}

	public void activate()
	{		
		m_active=true;
		m_startTime=Time.realtimeSinceStartup;
	}

	public void deactivate()
	{
		m_active=false;
	}

	void Update()
	{
		if(m_active)
		{
			// Uses real time since startup rather than game time, so the clock is not affected by
			// time scale.
			float time=Time.realtimeSinceStartup-m_startTime;
			m_timeLabel.text=GlobalUtilityScript.timeToString(time,1000000.0f);

			// With the default 100 points per second at full power the pot gains 100 per second,
			// so at a threshold of 100 one chunk is released roughly every second.
			m_scorePot+=PowerBarScript.m_instance.getPower01()*m_pointsPerSecondForFullPower*Time.deltaTime;

			if(m_scorePot>m_scoreReleaseThreshold)
			{
				m_score+=m_scoreReleaseThreshold;

				// The final chunk is clamped, so the score never exceeds the target.
				if(m_score>=m_targetScore)
				{
					m_score=m_targetScore;
					m_active=false;
					m_complete=true;

					// check for new record
					if(time<m_bestTime)
					{
						switch(TargetSelectScript.m_instance.getSelection())
						{
							case TargetSelectScript.Selection.target10000: m_bestTime10000=time;
							break;
							case TargetSelectScript.Selection.target100000: m_bestTime100000=time;
							break;
							case TargetSelectScript.Selection.target1000000: m_bestTime1000000=time;
							break;
						}

						// All three best times are written back together, not only the changed
						// one.
						PlayerPrefs.SetFloat("best_time10000",m_bestTime10000);
						PlayerPrefs.SetFloat("best_time100000",m_bestTime100000);
						PlayerPrefs.SetFloat("best_time1000000",m_bestTime1000000);
						PlayerPrefs.Save();
						m_newRecord=true;
					}
				}

				m_scorePot-=m_scoreReleaseThreshold;
				m_scoreLabel.text=string.Format("{0:#,###,###.##}",m_score);

				ScorePoolScript.m_instance.spawnPoint(m_spawnPositionGO.transform.position);
			}
		}
	}

	public bool isComplete()
	{
		return m_complete;
	}

	public bool isNewRecord()
	{
		return m_newRecord;
	}
}
