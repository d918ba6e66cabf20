using UnityEngine;

public class BootFlowScript : MonoBehaviour {

	// Use this for initialization
    private float m_timer;

	void Start () {
        // -1 uses the platform default rate; EventFlowScript later sets 60.
        Application.targetFrameRate = -1;
        m_timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
        m_timer += Time.deltaTime;

        if(m_timer > 1.0f)
        {
            Application.LoadLevel("event_select");
        }
	}
}
