/*
 * Floating score marker: reset places it and makes it transparent, then each frame it rises from
 * that point, takes its alpha from the fade curve, and is handed back to the score pool once its
 * duration has passed.
 */
using UnityEngine;

public class PointMarkerScript : MonoBehaviour
{
	public TextMesh m_textMesh;
	public float m_riseSpeed=1.0f;
	public float m_duration=1.0f;
	public AnimationCurve m_fadeCurve;
	float m_timer;

	Vector3 m_originalPosition;
	
	// Use this for initialization
	public void reset (Vector3 position)
	{
		m_timer=0.0f;
		m_originalPosition=position;
		m_textMesh.color=new Color(m_textMesh.color.r,m_textMesh.color.g,m_textMesh.color.b,0.0f);
	}
	
	void Update ()
	{
		m_timer+=Time.deltaTime;
		
		transform.position=m_originalPosition+new Vector3(0.0f,m_timer*m_riseSpeed,0.0f);
		float progress=(m_timer/m_duration);
		m_textMesh.color=new Color(m_textMesh.color.r,m_textMesh.color.g,m_textMesh.color.b,Mathf.Clamp01(m_fadeCurve.Evaluate(progress)));
		
		if(m_timer>m_duration)
			ScorePoolScript.m_instance.demote(this);
	}
}
