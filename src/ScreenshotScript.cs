using UnityEngine;

public class ScreenshotScript : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.S))
			Application.CaptureScreenshot("screener.png");
	}
}
