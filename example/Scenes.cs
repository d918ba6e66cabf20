// The scenes and prefabs that src/ loads, built in code as the engine would load them from its scene files, with
// plain values where a field has no default, and blank placeholders for the missing art: textures, the sprinter's
// two clips and a silent AudioSource.
using UnityEngine;

public static class Scenes
{
    public static void register()
    {
        Engine.m_scenes["title"] = title;
        Engine.m_scenes["boot"] = () => new GameObject("boot").AddComponent<BootFlowScript>();
        Engine.m_scenes["event_select"] = () => new GameObject("event_select").AddComponent<EventSelectFlowScript>();
        Engine.m_scenes["event_loading"] = () => new GameObject("event_loading").AddComponent<EventLoadingFlowScript>();
        Engine.m_scenes["event_results"] = () => new GameObject("event_results").AddComponent<EventResultsScript>();
        Engine.m_scenes["event"] = sprint;

        var marker = new GameObject("PointMarker").AddComponent<PointMarkerScript>();
        marker.m_textMesh = marker.gameObject.AddComponent<TextMesh>();
        marker.m_fadeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
        Engine.m_prefabs["PointMarker"] = marker.gameObject;
        Engine.m_prefabs["BackgroundBlock1"] = block("BackgroundBlock1");
        Engine.m_prefabs["BackgroundBlock2"] = block("BackgroundBlock2");
    }

    static GameObject block(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<Renderer>().material.mainTexture = new Texture();
        return go;
    }

    static AnimationCurve rising()
    {
        return new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    }

    static T widget<T>(string name, Component parent) where T : UIWidget, new()
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    static UILabel label(string name, Component parent, string text)
    {
        UILabel label = widget<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    static UIFadeScript fade(UIWidget widget, bool startOn)
    {
        var fade = widget.gameObject.AddComponent<UIFadeScript>();
        fade.m_startOn = startOn;
        fade.m_fadeCurve = rising();
        return fade;
    }

    static void title()
    {
        UISprite logo = widget<UISprite>("logo", null);
        logo.alpha = 0.0f;
        logo.gameObject.AddComponent<AudioSource>();
        var intro = logo.gameObject.AddComponent<IntroFlowScript>();
        intro.m_VelsaNorSprite = logo;
        intro.m_fadeCurve = rising();
        intro.m_nextScene = "boot";
        intro.m_initialDelay = 0.5f;
    }

    static GameControlScript button(string name, PlayerControlScript.ControlType type, Component parent)
    {
        var control = widget<UISprite>(name, parent).gameObject.AddComponent<GameControlScript>();
        control.m_type = type;
        var button = control.gameObject.AddComponent<GameButtonScript>();
        button.m_control = control;
        button.m_pressedColour = new Color(0.5f, 0.5f, 0.5f, 1);
        return control;
    }

    static void buttonLabel(string name, PlayerControlScript.ControlType type, Component button, string text)
    {
        var colouriser = label(name, button, text).gameObject.AddComponent<LabelColouriserScript>();
        colouriser.m_type = type;
        colouriser.m_downColour = new Color(1, 1, 0, 1);
        colouriser.m_upColour = Color.white;
    }

    /// <summary>
    /// The sprint. The buttons come before PlayerControlScript and PowerBarScript, so that a press is seen in the
    /// frame it happens.
    /// </summary>
    static void sprint()
    {
        var mainCamera = new GameObject("main_camera");
        mainCamera.transform.position = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraSystemScript>();
        mainCamera.AddComponent<ScreenshotScript>();
        mainCamera.AddComponent<RenderUnitScript>().m_texture = new Texture();

        var uiCamera = new GameObject("ui_camera");
        uiCamera.AddComponent<Camera>();
        var viewport = uiCamera.AddComponent<UIViewport>();
        viewport.topLeft = new GameObject("top_left").transform;
        viewport.topLeft.position = new Vector3(-2, 1, 0);
        viewport.bottomRight = new GameObject("bottom_right").transform;
        viewport.bottomRight.position = new Vector3(2, -1, 0);

        UISprite inGame = widget<UISprite>("in_game", null);
        UIFadeScript inGameFade = fade(inGame, false);
        GameControlScript left = button("left_button", PlayerControlScript.ControlType.left, inGame);
        GameControlScript right = button("right_button", PlayerControlScript.ControlType.right, inGame);
        new GameObject("player_control").AddComponent<PlayerControlScript>();
        buttonLabel("left_label", PlayerControlScript.ControlType.left, left, "Q");
        buttonLabel("right_label", PlayerControlScript.ControlType.right, right, "P");

        var powerBar = new GameObject("power_gauge").AddComponent<PowerBarScript>();
        powerBar.m_powerBarUI = widget<UISprite>("power_bar", inGame);

        var player = new GameObject("player").AddComponent<PlayerScript>();
        player.m_timeLabel = label("run_time", inGame, "");
        player.m_distanceLabel = label("distance", inGame, "");
        player.m_powerBar = powerBar;

        var scoring = new GameObject("scoring").AddComponent<ScoringSystemScript>();
        scoring.m_spawnPositionGO = new GameObject("point_spawn");
        scoring.m_spawnPositionGO.transform.position = new Vector3(0, 1, 0);
        scoring.m_scoreLabel = label("score", inGame, "");
        scoring.m_timeLabel = label("time", inGame, "");
        scoring.m_bestTimeLabel = label("best_time", inGame, "");
        scoring.m_targetLabel = label("target", inGame, "");
        new GameObject("score_pool").AddComponent<ScorePoolScript>();

        UILabel starterLabel = label("starter", null, "READY");
        var starter = starterLabel.gameObject.AddComponent<StarterScript>();
        starter.m_starterLabel = starterLabel;
        starter.m_starterUIFade = fade(starterLabel, false);
        starter.m_setTime = 2.0f;

        new GameObject("target_select").AddComponent<TargetSelectScript>();

        var sprinter = new GameObject("sprinter");
        var animation = sprinter.AddComponent<Animation>();
        animation.AddClip(new AnimationClip(), "SprinterAnim-Walk");
        animation.AddClip(new AnimationClip(), "SprinterAnim-Run");
        sprinter.AddComponent<SprinterAnimationScript>();
        sprinter.AddComponent<FaceCameraScript>();
        sprinter.AddComponent<Renderer>().material.mainTexture = new Texture();
        sprinter.AddComponent<ForcePointSample>();

        var level = new GameObject("level").AddComponent<LevelRenderScript>();
        level.m_mainCamera = mainCamera.camera;
        level.m_player = player;

        var flow = new GameObject("event_flow").AddComponent<EventFlowScript>();
        flow.player = player;
        flow.m_stateLabel = label("state", null, "");
        flow.m_inGameUIFade = inGameFade;
        flow.m_10000GO = label("target10000", inGame, "10,000").gameObject;
        flow.m_100000GO = label("target100000", inGame, "100,000").gameObject;
        flow.m_1000000GO = label("target1000000", inGame, "1,000,000").gameObject;
        UISprite targetScreen = widget<UISprite>("target_screen", null);
        flow.m_targetUIFade = fade(targetScreen, false);
        flow.m_10000recordLabel = label("record10000", targetScreen, "");
        flow.m_100000recordLabel = label("record100000", targetScreen, "");
        flow.m_1000000recordLabel = label("record1000000", targetScreen, "");
        flow.m_promptUIFade = fade(label("prompt", null, "Press SPACE"), false);
        UISprite results = widget<UISprite>("results", null);
        flow.m_resultsUIFade = fade(results, false);
        flow.m_recordLabelGO = label("new_record", results, "NEW RECORD!").gameObject;
        flow.m_recordLabelGO.SetActive(false);
        flow.m_unluckyLabelGO = label("unlucky", results, "UNLUCKY!").gameObject;
        flow.m_unluckyLabelGO.SetActive(false);
        flow.m_fadeUIFade = fade(widget<UISprite>("fade", null), true);
    }
}
