/*
 * Runs one event as a state machine that steps through intro, target selection, waiting for the
 * player, countdown, running, finish, results and outro, then loads the title scene. Each frame
 * first applies any state queued in m_nextState, running that state's one-time startup and zeroing
 * the state timer, and then runs the current state's per-frame check, which may queue the next
 * state. A queued state therefore takes effect on the following frame. The states activate and
 * poll the singleton instances of the scoring, target-select, starter and power bar scripts in
 * that order.
 */
using UnityEngine;

public class EventFlowScript : MonoBehaviour {

    private enum State
    {
        none,
        intro,
        target_select,
        wait_for_player,
        countdown,
        running,
        finish,
        results,
        outro,
    };

    public PlayerScript player;

    /// <summary>
    /// Current and queued states differ only for the frame between a state queuing its successor
    /// and Update applying it.
    /// </summary>
    private State m_currentState;
    private State m_nextState;
    /// <summary>
    /// Seconds spent in the current state, counted from the frame after it started.
    /// </summary>
    private float m_stateTimer;

    public UILabel m_stateLabel;

    public UIFadeScript m_inGameUIFade;
    public UIFadeScript m_promptUIFade;
    public UIFadeScript m_resultsUIFade;
    public UIFadeScript m_fadeUIFade;

    public GameObject m_recordLabelGO;
    public GameObject m_unluckyLabelGO;

    public UIFadeScript m_targetUIFade;

    public GameObject m_10000GO;
    public GameObject m_100000GO;
    public GameObject m_1000000GO;

    public UILabel m_10000recordLabel;
    public UILabel m_100000recordLabel;
    public UILabel m_1000000recordLabel;

	// Use this for initialization
	void Awake () 
    {
        m_currentState = State.none;
        // Leaving the current state as none with intro queued makes the first Update see a change
        // and run intro's startup.
        m_nextState = State.intro;
	}

    void Start()
    {
        Application.targetFrameRate = 60;

        // Shows the stored best time for each target; any stored time above 999999 seconds is
        // drawn as dashes by timeToString.
        m_10000recordLabel.text = GlobalUtilityScript.timeToString(ScoringSystemScript.m_instance.getTimeForTarget(TargetSelectScript.Selection.target10000), 999999.0f);
        m_100000recordLabel.text = GlobalUtilityScript.timeToString(ScoringSystemScript.m_instance.getTimeForTarget(TargetSelectScript.Selection.target100000), 999999.0f);
        m_1000000recordLabel.text = GlobalUtilityScript.timeToString(ScoringSystemScript.m_instance.getTimeForTarget(TargetSelectScript.Selection.target1000000), 999999.0f);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // CAUTION! Debug code, resets player prefs on important keypress.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.RightShift) && Input.GetKeyDown(KeyCode.Escape))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }

        // Manage the state transition.
        if (m_currentState != m_nextState)
        {
            m_currentState = m_nextState;

            // Debug code, set the current state on-device.
            m_stateLabel.text = m_currentState.ToString();

            // The timer is zeroed on the switching frame and gains no delta then, so the
            // one-second waits in intro, finish and outro count from the next frame.
            m_stateTimer = 0.0f;

            // Do state startup.
            switch(m_currentState)
            {
                case State.intro: 
                    {
                        m_fadeUIFade.requestFadeDown();

                        // Hide the On-screen target power gauge
                        PowerBarScript.m_instance.m_active = false;
                    }
                    break;

                case State.target_select:
                    {
                        // Show the Target Selection screen
                        TargetSelectScript.m_instance.activate();
                        m_targetUIFade.requestFadeUp();
                    }
                    break;

                case State.wait_for_player: 
                    {
                        m_promptUIFade.requestFadeUp();
                    }
                    break;

                case State.countdown: 
                    {
                        StarterScript.m_instance.begin();
                    }
                    break;

                case State.running:
                    {
                        // Show the On-screen target power gauage
                        PowerBarScript.m_instance.m_active = true;

                        // Scoring was started with StartEvent at target selection; only now is it
                        // activated, together with the player.
                        ScoringSystemScript.m_instance.activate();
                        player.activate();
                    }
                    break;

                case State.finish:
                    {
                        ScoringSystemScript.m_instance.deactivate();
                    }
                    break;

                case State.results:
                    {
                        m_resultsUIFade.requestFadeUp();

                        // Exactly one of the new-record and unlucky labels is shown.
                        bool newRecord = ScoringSystemScript.m_instance.isNewRecord();
                        m_recordLabelGO.SetActive(newRecord);
                        m_unluckyLabelGO.SetActive(!newRecord);
                    }
                    break;

                case State.outro:
                    {
                        m_fadeUIFade.requestFadeUp();
                    }
                    break;

                default: break;
            }
        }
        else
        {
            m_stateTimer += Time.deltaTime;
        }

        // State-specific per-frame update.
        switch(m_currentState)
        {
            case State.intro: 
                if(m_stateTimer > 1.0f)
                {
                    m_nextState = State.target_select;
                }
                break;

            case State.target_select: 
                if(TargetSelectScript.m_instance.isSelected())
                {
                    // Hides the record objects of the two targets not chosen, leaving only the
                    // chosen target's; a selection outside the three cases hides none.
                    switch(TargetSelectScript.m_instance.getSelection())
                    {
                        case TargetSelectScript.Selection.target10000: 
                            m_100000GO.SetActive(false);
                            m_1000000GO.SetActive(false);
                            break;

                        case TargetSelectScript.Selection.target100000:
                            m_10000GO.SetActive(false);
                            m_1000000GO.SetActive(false);
                            break;

                        case TargetSelectScript.Selection.target1000000: 
                            m_10000GO.SetActive(false);
                            m_100000GO.SetActive(false);
                            break;
                        default: break;
                    }

                    m_targetUIFade.requestFadeDown();
                    ScoringSystemScript.m_instance.StartEvent();
                    // Selection is handled once: the state leaves target_select on the next frame,
                    // so this branch does not repeat.
                    m_nextState = State.wait_for_player;
                }
                break;

            case State.wait_for_player: 
                if(Input.GetKeyDown(KeyCode.Space))
                {
                    m_nextState = State.countdown;
                    m_promptUIFade.requestFadeDown();
                }
                break;

            case State.countdown: 
                // Countdown ends only when the starter reports completion; no timer is used here.
                if(StarterScript.m_instance.isComplete()) m_nextState = State.running;
                break;

            case State.running: 
                {
                    // The fade-up request is issued every frame while running, not only once at
                    // startup.
                    m_inGameUIFade.requestFadeUp();

                    // On completion the gauge is hidden at once, while scoring itself is
                    // deactivated by finish's startup on the next frame.
                    if(ScoringSystemScript.m_instance.isComplete())
                    {
                        m_nextState = State.finish;

                        // Hide the target gauge
                        PowerBarScript.m_instance.m_active = false;
                    }
                }
                break;

            case State.finish: 
                if(m_stateTimer > 1.0f)
                {
                    m_nextState = State.results;
                }
                break;

            case State.results: 
                // The results screen stays until space is pressed, then fades out during the
                // one-second outro.
                if(Input.GetKeyDown(KeyCode.Space))
                {
                    m_nextState = State.outro;
                    m_resultsUIFade.requestFadeDown();
                }
                break;

            case State.outro: 
                if(m_stateTimer > 1.0f)
                {
                    // Leaves the event scene for the title scene after the outro fade has had a
                    // second.
                    Application.LoadLevel("title");
                }
                break;

            default: break;
        }
	}
}
