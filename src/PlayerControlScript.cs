/*
 * Holds per-control input flags set by notify calls and exposes them through a static instance.
 * Pressed and released are one-frame edge flags: Update folds them into the held state and
 * LateUpdate clears them, so wasControlPressed reports a press only until this frame's LateUpdate.
 */
using UnityEngine;

public class PlayerControlScript : MonoBehaviour
{
	public enum ControlType
	{
		left=0
		,right
		,action
		,count
	}

	public static PlayerControlScript m_instance;

	bool[] m_controlPressed=new bool[(int)ControlType.count];
	bool[] m_controlReleased=new bool[(int)ControlType.count];
	bool[] m_controlDown=new bool[(int)ControlType.count];

	void Awake()
	{
		m_instance=this;
	}


	// Use this for initialization
	void Start ()
	{
		for(int i=0;i<(int)ControlType.count;++i)
		{
			m_controlPressed[i]=false;
			m_controlReleased[i]=false;
			m_controlDown[i]=false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		for(int i=0;i<(int)ControlType.count;++i)
		{
			// A release in the same frame as a press wins, because it is applied second and leaves
			// the control up.
			if(m_controlPressed[i])
				m_controlDown[i]=true;
			if(m_controlReleased[i])
				m_controlDown[i]=false;
		}
	}

	void LateUpdate()
	{
		for(int i=0;i<(int)ControlType.count;++i)
		{
			m_controlPressed[i]=false;
			m_controlReleased[i]=false;
		}
	}

	public void notifyControlPressed(ControlType control)
	{
		m_controlPressed[(int)control]=true;
	}

	public void notifyControlReleased(ControlType control)
	{
		m_controlReleased[(int)control]=true;
	}

	public bool isControlDown(ControlType control)
	{
		return m_controlDown[(int)control];
	}

	public bool wasControlPressed(ControlType control)
	{
		return m_controlPressed[(int)control];
	}
	public bool wasAnyControlPressed()
	{
		return m_controlPressed[(int)ControlType.left] || m_controlPressed[(int)ControlType.action] || m_controlPressed[(int)ControlType.right];
	}
}
