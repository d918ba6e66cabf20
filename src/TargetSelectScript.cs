/*
 * Once activated, waits for key 1, 2 or 3 to choose a 10000, 100000 or 1000000 target, then stops
 * listening; isSelected reports whether a choice exists.
 */
using UnityEngine;

public class TargetSelectScript : MonoBehaviour
{
	public enum Selection
	{
		none
		,target10000
		,target100000
		,target1000000
	}

	public static TargetSelectScript m_instance;

	/// <summary>
	/// Defaults to none, the first enum value, until a key is pressed.
	/// </summary>
	Selection m_selection;

	bool m_active;

	void Awake()
	{
		m_active=false;
		m_instance=this;
	}
	
	void Update()
	{
		if(m_active)
		{
			if(Input.GetKeyDown(KeyCode.Alpha1))
			{
				m_selection=Selection.target10000;
				m_active=false;
			}
			else if(Input.GetKeyDown(KeyCode.Alpha2))
			{
				m_selection=Selection.target100000;
				m_active=false;
			}
			else if(Input.GetKeyDown(KeyCode.Alpha3))
			{
				m_selection=Selection.target1000000;
				m_active=false;
			}
		}
	}

	public void activate()
	{
		m_active=true;
	}

	public bool isSelected()
	{
		return (m_selection!=Selection.none);
	}

	public Selection getSelection()
	{
		return m_selection;
	}
}
