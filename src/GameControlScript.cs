/*
 * Reports one control's presses and releases to PlayerControlScript from two sources: the OnPress
 * callback that NGUI sends when this object is touched or clicked, and keys polled in Update, Q
 * for left and P for right.
 */
using UnityEngine;

public class GameControlScript : MonoBehaviour 
{
    public PlayerControlScript.ControlType m_type;

    public PlayerControlScript.ControlType getControlType()
    {
        return m_type;
    }

    /// <summary>
    /// NGUI calls this with isDown true on press and false on release.
    /// </summary>
    void OnPress(bool isDown)
    {
        if (isDown) PlayerControlScript.m_instance.notifyControlPressed(m_type);
        else PlayerControlScript.m_instance.notifyControlReleased(m_type);
    }

    void Update()
    {
        // Control types other than left and right get input only through OnPress.
        switch(m_type)
        {
            case PlayerControlScript.ControlType.left: 
                {
                    if(Input.GetKeyDown(KeyCode.Q)) PlayerControlScript.m_instance.notifyControlPressed(m_type);
                    if(Input.GetKeyUp(KeyCode.Q)) PlayerControlScript.m_instance.notifyControlReleased(m_type);
                }
                break;

            case PlayerControlScript.ControlType.right: 
                {
                    if(Input.GetKeyDown(KeyCode.P)) PlayerControlScript.m_instance.notifyControlPressed(m_type);
                    if(Input.GetKeyUp(KeyCode.P)) PlayerControlScript.m_instance.notifyControlReleased(m_type);
                }
                break;

            default:break;
        };
    }
}
