/*
 * Colours its label with the down colour while its assigned control is held and the power bar is
 * active, and with the up colour otherwise.
 */
using UnityEngine;

public class LabelColouriserScript : MonoBehaviour
{
	public PlayerControlScript.ControlType m_type;

	UILabel m_label;
	public Color m_downColour;
	public Color m_upColour;

	// Use this for initialization
	void Awake ()
	{
		m_label=gameObject.GetComponent<UILabel>();
	}

	void Start ()
	{
	}

	void Update ()
	{
		if(PlayerControlScript.m_instance.isControlDown(m_type) && PowerBarScript.m_instance.m_active)
			m_label.color=m_downColour;
		else
			m_label.color=m_upColour;
	}
}
