/*
 * Tints this object's UISprite with m_pressedColour while PlayerControlScript reports the linked
 * control held, and otherwise restores the colour captured in Awake, checking in LateUpdate.
 */
using UnityEngine;

public class GameButtonScript : MonoBehaviour 
{
    private Color m_originalColour;
    public Color m_pressedColour;

    private UISprite m_sprite;

    public GameControlScript m_control;

	// Use this for initialization
	void Awake () {
        m_sprite = this.gameObject.GetComponent<UISprite>();
        m_originalColour = m_sprite.color;
	}

    void LateUpdate()
    {
        if(PlayerControlScript.m_instance.isControlDown(m_control.getControlType())) m_sprite.color = m_pressedColour;
        else m_sprite.color = m_originalColour;
    }
}
