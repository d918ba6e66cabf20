using UnityEngine;

public class EventLoadingFlowScript : MonoBehaviour 
{
    /// <summary>
    /// Seconds since Start; grows every frame with no upper bound.
    /// </summary>
    private float m_timer;

	// Use this for initialization
	void Start () {
        m_timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
        m_timer += Time.deltaTime;

        if(m_timer > 1.0f)
        {
            Application.LoadLevel("event");
        }
	}
}
