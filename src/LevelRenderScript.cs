/*
 * Builds ten alternating background blocks as children and each frame slides them along x in
 * proportion to the player's distance, so the backdrop scrolls with the runner.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelRenderScript : MonoBehaviour
{
	public Camera m_mainCamera;

	private List<GameObject> m_trackSectionGOList=new List<GameObject>();

	private float m_cameraPositionInMetres;
	
	private Object[] m_blockObjects=new Object[2];
	private float m_timer=0.0f;

	public PlayerScript m_player;


	// Use this for initialization
	void Awake ()
	{
		m_blockObjects[0]=Resources.Load("BackgroundBlock1");
		m_blockObjects[1]=Resources.Load("BackgroundBlock2");

		for(int i=0;i<10;++i)
		{
			GameObject background=(GameObject)Instantiate(m_blockObjects[i%2]);
			background.name=string.Format("block{0}",i);
			background.transform.parent=this.transform;
			m_trackSectionGOList.Add(background);
		}

		m_timer=0;
	}

	void Update ()
	{
		m_timer+=Time.deltaTime;

		m_cameraPositionInMetres=m_player.getDistance();
		float ratio=32.0f;

		float back_image_width=540.0f;
		float position_ratio=2.0f;

		float half_screen_width=back_image_width/position_ratio;
		float half_screen_width_metres=half_screen_width/ratio;

		float block_size_metres=10.0f;
		float block_size_pixels=block_size_metres*ratio;

		// With these constants half the screen is 270 pixels, or 8.4375 metres, and a 10 metre
		// block is 320 pixels, so blocks sit 320/270 ≈ 1.185 units apart and the row shifts one
		// unit per 8.4375 metres run.
		float spacing=block_size_pixels/half_screen_width;

		for (int i=0;i<10;++i) 
		{
			GameObject tracksectiongo=m_trackSectionGOList[i];

			tracksectiongo.transform.position=new Vector3(
				i*spacing-(m_cameraPositionInMetres/half_screen_width_metres)
				,0.0f
				,0.0f);
		}


	}

}
