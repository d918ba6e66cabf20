/*
 * Sets this camera's viewport to the screen area between topLeft and bottomRight as seen through
 * sourceCamera, and sizes its orthographic view so that fullSize matches the full screen height;
 * it also runs in the editor.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    /// <summary>
    /// Automatically find the camera on startup.
    /// </summary>

    void Start()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    /// <summary>
    /// Update the camera's viewport rect.
    /// </summary>

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            // Screen points are in pixels with y rising from the bottom, so bottomRight gives the
            // rect's y and topLeft's y minus it gives the height.
            Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Get the corners in Screen coordinates
            Rect rect = new Rect(
                v0.x / Screen.width,
                v1.y / Screen.height,
                (v1.x - v0.x) / Screen.width,
                (v0.y - v1.y) / Screen.height);

            {
                // Example: fullSize 1 and a rect a quarter of the screen high give an orthographic
                // size of 0.25.
                float size = fullSize * rect.height;
                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;
            }
        }
    }
}
