/*
 * Stores this object's camera and itself in a static field so other scripts can reach the main
 * camera.
 */
using UnityEngine;

public class CameraSystemScript : MonoBehaviour {

    public static CameraSystemScript m_instance = null;

    public Camera m_mainCamera;

	void Awake ()
    {        
        m_mainCamera = this.gameObject.camera;

        m_instance = this;
    }
}
