/*
 * Draws its texture over the whole screen during each GUI repaint event.
 */
using UnityEngine;

public class RenderUnitScript : MonoBehaviour
{	
	public Texture m_texture;
	
	void OnGUI()
	{
		if (Event.current.type.Equals (EventType.Repaint)) 
		{	
			Graphics.DrawTexture(new Rect(0.0f,0.0f,Screen.width,Screen.height),m_texture);
		}	
	}
}
