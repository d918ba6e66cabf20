using UnityEngine;

public class EventResultsScript : MonoBehaviour 
{
    private float m_timer;

	// Use this for initialization
	void Start () {
        m_timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
        m_timer += Time.deltaTime;

        // Moves to event_select once more than one second has passed.
        if(m_timer > 1.0f)
        {
            Application.LoadLevel("event_select");
        }
	}
}
