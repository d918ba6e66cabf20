/*
 * Each frame, turns this object toward a point one unit in front of the main camera, using the
 * camera's up as its up, so it faces the way the camera looks.
 */
using UnityEngine;

public class FaceCameraScript : MonoBehaviour 
{
	// Update is called once per frame
	void Update () {
        if(CameraSystemScript.m_instance.m_mainCamera != null)
        {
            transform.LookAt(CameraSystemScript.m_instance.m_mainCamera.transform.position +
                             CameraSystemScript.m_instance.m_mainCamera.transform.rotation * Vector3.forward,
                             CameraSystemScript.m_instance.m_mainCamera.transform.rotation * Vector3.up);
        }
	}
}
