/*
 * Drives the game end to end: each test loads a scene with Engine.load, feeds it lines of input
 * through Program.play, and then reads results back from named scene objects, singleton instances
 * and PlayerPrefs. Key names, touch names such as "left" and numeric lines all go through the same
 * play path. The "state" label reports the event's phase. The toRunning and mash helpers carry an
 * event into its running phase or press Q and P alternately, and each of their loops is capped.
 * Each test starts from an empty prefs file, so stored best times only come from what the test
 * itself sets.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test a job of ../shared/JOBS.md, then the rules that they rest on: each builds its scene with the example's
/// builders and plays lines of input through the example, as the program does.
/// </summary>
public class JobTests
{
    /// <summary>
    /// One random temporary path for the whole class. Every test deletes the file and reuses this
    /// path, so no test sees another test's saved times.
    /// </summary>
    static readonly string m_prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    /// <summary>
    /// Runs once, before any test calls Engine.load, so every scene name used below is already
    /// registered.
    /// </summary>
    static JobTests()
    {
        Scenes.register();
    }

    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each test. File.Delete does
    /// not throw when the file is missing, so the first test needs no special case.
    /// </summary>
    public JobTests()
    {
        File.Delete(m_prefs);
        PlayerPrefs.path = m_prefs;
    }

    static void play(params string[] lines)
    {
        // Lines are played strictly in order, one Program.play call each. A test's timing depends
        // on this sequence.
        foreach (string line in lines) Program.play(line);
    }

    /// <summary>
    /// Returns the first object with that name, or null if there is none. A missing name then fails
    /// in find&lt;T&gt; or on first use, not here.
    /// </summary>
    static GameObject find(string name) => Engine.m_objects.Find(go => go.name == name);
    static T find<T>(string name) where T : Component => find(name).GetComponent<T>();
    static string text(string name) => find<UILabel>(name).text;
    static string state => text("state");
    static PlayerControlScript controls => PlayerControlScript.m_instance;
    static float power => PowerBarScript.m_instance.getPower();

    /// <summary>
    /// Loads the event, plays "70" to pass the intro, chooses the 10,000 target with Alpha1 and
    /// starts with Space. It then steps "1" up to 400 times until the state reads "running". If it
    /// never gets there, the loop just ends and the caller's assertions fail.
    /// </summary>
    static void toRunning()
    {
        Engine.load("event");
        play("70", "Alpha1", "Space");
        for (int i = 0; i < 400 && state != "running"; i++) play("1");
    }

    static void mash(int pairs)
    {
        // Each pair alternates Q and P, so mash(150) plays 300 lines.
        for (int i = 0; i < pairs; i++) play("Q", "P");
    }

    static float mashTo(float speed)
    {
        // Stops at the first pair that reaches the speed, or after 100 pairs. The returned speed
        // may still be below the target, which is why callers check a range.
        for (int i = 0; i < 100 && PlayerScript.m_instance.getSpeed() < speed; i++) play("Q", "P");
        return PlayerScript.m_instance.getSpeed();
    }

    static void mashToFinish()
    {
        // The cap of 4000 pairs keeps a run that never finishes from looping forever.
        for (int i = 0; i < 4000 && state == "running"; i++) play("Q", "P");
    }

    [Fact]
    public void TitleFadesTheLogoInAndOutThenLoadsBoot()
    {
        Engine.load("title");
        // After 25 steps the logo is still invisible and silent. After 85 it is part-faded with
        // sound, after 145 it is fully shown, after 205 it is fading out, and by 235 boot has
        // loaded.
        play("25");
        UISprite logo = find<UISprite>("logo");
        Assert.Equal(0.0f, logo.alpha);
        Assert.False(logo.GetComponent<AudioSource>().isPlaying);
        play("60");
        Assert.InRange(logo.alpha, 0.5f, 0.99f);
        Assert.True(logo.GetComponent<AudioSource>().isPlaying);
        Assert.False(Screen.showCursor);
        Assert.True(Screen.lockCursor);
        play("60");
        Assert.Equal(1.0f, logo.alpha);
        play("60");
        Assert.InRange(logo.alpha, 0.01f, 0.5f);
        play("30");
        Assert.Equal("boot", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("boot", "event_select")]
    [InlineData("event_select", "event_loading")]
    [InlineData("event_loading", "event")]
    [InlineData("event_results", "event_select")]
    public void FlowScenesMoveOnAfterALittleOverASecond(string scene, string next)
    {
        // Set before loading, so only a scene that changes the frame rate alters it. Boot sets -1;
        // every other flow scene leaves it at 60.
        Application.targetFrameRate = 60;
        Engine.load(scene);
        // Staying put after 58 but moving on after 63 brackets the time each flow scene waits.
        play("58");
        Assert.Equal(scene, Application.loadedLevelName);
        play("5");
        Assert.Equal(next, Application.loadedLevelName);
        Assert.Equal(scene == "boot" ? -1 : 60, Application.targetFrameRate);
    }

    [Fact]
    public void EventRunsFromIntroThroughTheFinishToTitle()
    {
        Engine.load("event");
        play("1");
        Assert.Equal("intro", state);
        Assert.False(PowerBarScript.m_instance.m_active);
        play("70");
        Assert.False(find("fade").activeSelf);
        Assert.Equal("target_select", state);
        play("40");
        Assert.Equal(1.0f, find<UISprite>("target_screen").alpha);
        play("Alpha1", "1");
        Assert.Equal("wait_for_player", state);
        play("40");
        Assert.Equal(1.0f, find<UILabel>("prompt").alpha);
        // Q, P and a touch do not leave wait_for_player. Only Space does, on the next line.
        play("Q", "P", "left", "1");
        Assert.Equal("wait_for_player", state);
        play("Space", "1");
        Assert.Equal("countdown", state);
        // The countdown lasts up to 330 more steps before running begins.
        play("330");
        Assert.Equal("running", state);
        Assert.True(PowerBarScript.m_instance.m_active);
        mashToFinish();
        Assert.Equal("finish", state);
        Assert.False(PowerBarScript.m_instance.m_active);
        play("62");
        Assert.Equal("results", state);
        // The prefs file starts empty, so the first finish is always a new record and never
        // unlucky.
        Assert.True(find("new_record").activeSelf);
        Assert.False(find("unlucky").activeSelf);
        play("Space", "1");
        Assert.Equal("outro", state);
        play("40");
        Assert.True(find<UISprite>("fade").alpha > 0.9f);
        play("22");
        Assert.Equal("title", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("Alpha1", "target10000", "10,000", "best_time10000")]
    [InlineData("Alpha2", "target100000", "100,000", "best_time100000")]
    [InlineData("Alpha3", "target1000000", "1,000,000", "best_time1000000")]
    public void TargetKeysChooseTheTarget(string key, string chosen, string figure, string record)
    {
        // 83.5 seconds is stored for the key of this row, so the label must read "00'01:23.50": 1
        // minute and 23.50 seconds.
        PlayerPrefs.SetFloat(record, 83.5f);
        Engine.load("event");
        // Q is played during target_select to show that it does not pick a target.
        play("70", "Q", "1");
        Assert.Equal("target_select", state);
        play(key, "1");
        foreach (string target in new[] { "target10000", "target100000", "target1000000" })
        {
            Assert.Equal(target == chosen, find(target).activeSelf);
        }
        Assert.Equal(figure, text("target"));
        Assert.Equal("00'01:23.50", text("best_time"));
    }

    [Fact]
    public void StarterSaysSetThenGoAfterFourToFiveSeconds()
    {
        Engine.load("event");
        play("70", "Alpha1", "Space", "30");
        UILabel starter = find<UILabel>("starter");
        Assert.True(starter.alpha > 0.0f);
        Assert.Equal("READY", starter.text);
        // READY shows after 30 steps and SET by step 125. The starter is still incomplete at 239
        // but complete by 305.
        play("95");
        Assert.Equal("SET", starter.text);
        play("114");
        Assert.False(StarterScript.m_instance.isComplete());
        play("66");
        Assert.True(StarterScript.m_instance.isComplete());
        play("1");
        Assert.Equal("GO!", starter.text);
        play("120");
        Assert.False(starter.gameObject.activeSelf);
    }

    [Fact]
    public void KeysAndTouchesPressAndReleaseTheControls()
    {
        Engine.load("event");
        // The second Q keeps left held. P then releases left and holds right, so only one control
        // is down at a time.
        play("1", "Q", "Q");
        Assert.True(controls.isControlDown(PlayerControlScript.ControlType.left));
        play("P");
        Assert.False(controls.isControlDown(PlayerControlScript.ControlType.left));
        Assert.True(controls.isControlDown(PlayerControlScript.ControlType.right));
        play("left");
        Assert.True(controls.isControlDown(PlayerControlScript.ControlType.left));
        Assert.False(controls.isControlDown(PlayerControlScript.ControlType.right));
        // One line can carry two touches; it leaves right held as well. The bare "1" afterwards
        // releases both controls.
        play("left right");
        Assert.True(controls.isControlDown(PlayerControlScript.ControlType.right));
        play("1");
        Assert.False(controls.isControlDown(PlayerControlScript.ControlType.left));
        Assert.False(controls.isControlDown(PlayerControlScript.ControlType.right));
    }

    [Fact]
    public void HeldControlsTintTheirButtonAndColourTheirLabelWhileTheGaugeIsOn()
    {
        Engine.load("event");
        play("1", "Q");
        GameButtonScript button = find<GameButtonScript>("left_button");
        LabelColouriserScript colouriser = find<LabelColouriserScript>("left_label");
        // Before running, the button takes its pressed colour, but the label keeps its up colour.
        // Labels only colour while the gauge is active.
        Assert.Equal(button.m_pressedColour, find<UISprite>("left_button").color);
        Assert.Equal(colouriser.m_upColour, find<UILabel>("left_label").color);
        play("1");
        Assert.Equal(Color.white, find<UISprite>("left_button").color);

        toRunning();
        play("Q");
        Assert.Equal(colouriser.m_downColour, find<UILabel>("left_label").color);
        play("1");
        Assert.Equal(colouriser.m_upColour, find<UILabel>("left_label").color);
    }

    [Fact]
    public void AlternatePressesFillTheGaugeThatFallsBetween()
    {
        Engine.load("event");
        // Pressing outside the running phase adds nothing, so power stays 0.
        play("1", "Q", "P", "1");
        Assert.Equal(0.0f, power);

        toRunning();
        play("Q");
        float pressed = power;
        Assert.True(pressed > 0.0f);
        // The bar's fill is power / 100, so power runs from 0 to 100. For example, power 45 gives
        // a fill of 0.45.
        Assert.Equal(pressed / 100.0f, find<UISprite>("power_bar").fillAmount);
        play("1");
        float fallen = power;
        Assert.True(fallen < pressed);
        // Repeating the same key adds no power, so it keeps falling. Only the other key raises it
        // again.
        play("Q");
        Assert.True(power < fallen);
        play("P");
        Assert.True(power > fallen);
        mash(300);
        Assert.InRange(power, 90.0f, 100.0f);
        // 1200 idle steps drain even a full gauge to within 0.01 of zero.
        play("1200");
        Assert.InRange(power, 0.0f, 0.01f);
    }

    [Fact]
    public void RunningPowerGathersPointsThatRaiseMarkers()
    {
        toRunning();
        Transform pool = find("score_pool").transform;
        // All 100 markers exist before any score is made; scoring activates them rather than
        // creating them.
        Assert.Equal(100, pool.childCount);
        mash(150);
        string time = text("time");
        int score = int.Parse(text("score"));
        Assert.InRange(score, 100, 400);
        // Score grows in steps of 100, and one marker is active for each step. For example, a
        // score of 300 shows 3 markers.
        Assert.Equal(0, score % 100);
        var markers = Enumerable.Range(0, 100).Select(i => pool.GetChild(i)).Where(marker => marker.gameObject.activeSelf).ToList();
        Assert.Equal(score / 100, markers.Count);
        Vector3 spawn = find("point_spawn").transform.position;
        // Active markers sit at the spawn point's x and have risen above its y.
        Assert.All(markers, marker => Assert.True(marker.position.y > spawn.y && marker.position.x == spawn.x));
        play("1");
        Assert.NotEqual(time, text("time"));
    }

    [Fact]
    public void AFasterFinishIsTheRecordForTheNextRunAndASlowerOneIsUnlucky()
    {
        PlayerPrefs.SetFloat("best_time10000", 1000.0f);
        Engine.load("event");
        play("1");
        // 1000 seconds reads "00'16:40.00", that is 16 minutes 40 seconds. A target with no stored
        // time shows dashes.
        Assert.Equal("00'16:40.00", text("record10000"));
        Assert.Equal("--'--:--.--", text("record100000"));
        toRunning();
        mashToFinish();
        play("62");
        Assert.True(find("new_record").activeSelf);
        float best = ScoringSystemScript.m_instance.getTimeForTarget(TargetSelectScript.Selection.target10000);
        Assert.True(best < 1000.0f);

        PlayerPrefs.path = m_prefs;
        toRunning();
        // The next run shows the best time saved by the first run, formatted with the 999999
        // limit.
        Assert.Equal(GlobalUtilityScript.timeToString(best, 999999.0f), text("record10000"));
        // Idling 60 steps before mashing makes this run slower than the stored best. It shows
        // unlucky and leaves the saved best unchanged.
        play("60");
        mashToFinish();
        play("62");
        Assert.True(find("unlucky").activeSelf);
        Assert.False(find("new_record").activeSelf);
        PlayerPrefs.path = m_prefs;
        Assert.Equal(best, PlayerPrefs.GetFloat("best_time10000", 0.0f));

        // Escape pressed while both shift keys are held clears the stored best, so reading it back
        // yields the -1 default.
        play("LeftShift RightShift", "LeftShift RightShift Escape");
        PlayerPrefs.path = m_prefs;
        Assert.Equal(-1.0f, PlayerPrefs.GetFloat("best_time10000", -1.0f));
    }

    [Fact]
    public void TheRunnerFollowsTheGaugeAndStopsItsClockPast100m()
    {
        toRunning();
        PlayerScript player = PlayerScript.m_instance;
        mash(60);
        Assert.True(player.getSpeed() > 0.0f);
        // The distance label shows two decimals followed by "m".
        Assert.Equal(string.Format("{0:0.00}m", player.getDistance()), text("distance"));
        mash(600);
        // Speed tracks one tenth of power within 0.5. For example, power 95 gives a speed of about
        // 9.5.
        Assert.InRange(player.getSpeed(), power / 10.0f - 0.5f, power / 10.0f + 0.5f);
        // Distance stops at 100.00m, and the run clock freezes from then on, as the next check
        // shows.
        Assert.Equal("100.00m", text("distance"));
        string clock = text("run_time");
        mash(30);
        Assert.Equal(clock, text("run_time"));
    }

    [Fact]
    public void TheSprinterWalksBlendsAndRunsWithTheRunnersSpeed()
    {
        toRunning();
        Animation animation = find<Animation>("sprinter");
        AnimationState walk = animation["SprinterAnim-Walk"];
        AnimationState run = animation["SprinterAnim-Run"];
        Assert.True(walk.enabled && run.enabled && walk.layer == 1 && run.layer == 0);
        float speed = mashTo(2.0f);
        Assert.InRange(speed, 2.0f, 3.9f);
        // Below speed 4 only walking plays, at speed / 4 × 1.3. For example, speed 2.0 gives 0.65,
        // and the run weight is 0.
        Assert.Equal(speed / 4.0f * 1.3f, walk.speed, 4);
        Assert.Equal(0.0f, run.weight);
        speed = mashTo(5.0f);
        Assert.InRange(speed, 5.0f, 7.9f);
        // From 4 to 8 the run weight is (speed − 4) / 4 and the walk takes the rest. For example,
        // speed 6 splits 0.5 and 0.5.
        Assert.Equal((speed - 4.0f) / 4.0f, run.weight, 4);
        Assert.Equal(1.0f - run.weight, walk.weight, 4);
        mash(200);
        speed = PlayerScript.m_instance.getSpeed();
        Assert.Equal(1.0f, run.weight);
        // Past speed 8 running has full weight at 1 + (speed − 8) / 10. For example, speed 9.5
        // plays at 1.15.
        Assert.Equal(1.0f + (speed - 8.0f) / 10.0f, run.speed, 4);
    }

    [Fact]
    public void TenBlocksTakeTurnsAndShiftLeftAsTheRunnerGoes()
    {
        toRunning();
        Transform level = find("level").transform;
        Assert.Equal(10, level.childCount);
        for (int i = 0; i < 10; i++)
        {
            // Blocks alternate: even children use BackgroundBlock1's material and odd ones
            // BackgroundBlock2's, compared by identity.
            var prefab = (GameObject)Resources.Load(i % 2 == 0 ? "BackgroundBlock1" : "BackgroundBlock2");
            Assert.Same(prefab.renderer.material, level.GetChild(i).gameObject.renderer.material);
        }
        float x = level.GetChild(1).position.x;
        mash(60);
        // The second block's x falls as the runner moves, so the level shifts left.
        Assert.True(level.GetChild(1).position.x < x);
    }

    [Fact]
    public void TheSprinterFacesAheadOfTheMainCameraWithItsUp()
    {
        Engine.load("event");
        // A quarter turn about z. The sprinter must take the camera's up, which is now −x, and
        // face −z.
        find("main_camera").transform.rotation = new Quaternion(0, 0, 0.70710678f, 0.70710678f);
        play("1");
        Assert.Same(find<Camera>("main_camera"), CameraSystemScript.m_instance.m_mainCamera);
        Quaternion rotation = find("sprinter").transform.rotation;
        Assert.Equal(-1.0f, (rotation * Vector3.forward).z, 4);
        Assert.Equal(-1.0f, (rotation * Vector3.up).x, 4);
    }

    [Fact]
    public void SSavesAScreenshot()
    {
        // Deleting first means the file's existence proves this step's S wrote it into the working
        // directory.
        File.Delete("screener.png");
        Engine.load("event");
        play("1", "S");
        Assert.True(File.Exists("screener.png"));
    }

    [Fact]
    public void TheSprintersTextureIsPointSampled()
    {
        Engine.load("event");
        play("1");
        Assert.Equal(FilterMode.Point, find("sprinter").renderer.material.mainTexture.filterMode);
    }

    [Fact]
    public void EachRepaintDrawsTheTextureOverTheWholeScreen()
    {
        Engine.load("event");
        // Clearing it first ties the check to the draw made in this single step.
        Graphics.m_lastTexture = null;
        play("1");
        Assert.Same(find<RenderUnitScript>("main_camera").m_texture, Graphics.m_lastTexture);
        Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), Graphics.m_lastScreenRect);
    }

    [Fact]
    public void TheViewportSpansTheCornersAsTheMainCameraSeesThem()
    {
        Engine.load("event");
        play("1");
        Camera camera = find<Camera>("ui_camera");
        // A 256 by 128 area at (352, 256), given as fractions of 960 by 640, with an orthographic
        // size of 0.2.
        Assert.Equal(new Rect(352.0f / 960.0f, 256.0f / 640.0f, 256.0f / 960.0f, 128.0f / 640.0f), camera.rect);
        Assert.Equal(0.2f, camera.orthographicSize, 5);
    }

    [Fact]
    public void AFadeAskedDownWhileFadingUpEndsItsFadeThenHides()
    {
        Engine.load("event");
        play("1");
        UIFadeScript fade = find<UIFadeScript>("results");
        UISprite widget = find<UISprite>("results");
        // 20 steps reach about half alpha. A fade-down asked for mid-fade first finishes the
        // fade-up to 1, then takes about 60 steps to hide the object.
        fade.requestFadeUp();
        play("20");
        Assert.InRange(widget.alpha, 0.4f, 0.6f);
        fade.requestFadeDown();
        play("20");
        Assert.Equal(1.0f, widget.alpha);
        play("20");
        Assert.InRange(widget.alpha, 0.4f, 0.6f);
        play("40");
        Assert.False(widget.gameObject.activeSelf);
        fade.requestFadeUp();
        // Asking for a fade-up reactivates the hidden object at once, before any step is played.
        Assert.True(widget.gameObject.activeSelf);
    }

    [Fact]
    public void HelpersFormatTimesMoveValuesAndSwitchChildren()
    {
        // The first field is hours: 3683.5 seconds is 1 hour, 1 minute and 23.50 seconds. A time
        // equal to the limit is shown, but any time above it shows dashes.
        Assert.Equal("01'01:23.50", GlobalUtilityScript.timeToString(3683.5f, 999999.0f));
        Assert.Equal("00'00:05.00", GlobalUtilityScript.timeToString(5.0f, 5.0f));
        Assert.Equal("--'--:--.--", GlobalUtilityScript.timeToString(5.01f, 5.0f));

        // Moving 10 towards 0 with 0.1 and 0.5 gives 2, and vectors behave the same per component.
        // With 0.001 the value stays at 10, and the quaternion case returns its start unchanged.
        Assert.Equal(2.0f, GlobalUtilityScript.MoveTowardsValue(10.0f, 0.0f, 0.1f, 0.5f), 5);
        Assert.Equal(10.0f, GlobalUtilityScript.MoveTowardsValue(10.0f, 0.0f, 0.1f, 0.001f));
        Assert.Equal(new Vector3(2, 0, 0), GlobalUtilityScript.MoveTowardsValue(new Vector3(10, 0, 0), new Vector3(0, 0, 0), 0.1f, 0.5f));
        var turned = new Quaternion(0, 0.70710678f, 0, 0.70710678f);
        Assert.Equal(turned, GlobalUtilityScript.MoveTowardsValue(turned, Quaternion.identity, 1.0f, 0.5f));

        var parent = new GameObject("parent");
        var child = new GameObject("child");
        var grandchild = new GameObject("grandchild");
        child.transform.parent = parent.transform;
        grandchild.transform.parent = child.transform;
        // Only direct children change; the grandchild keeps its own active flag.
        GlobalUtilityScript.DeactivateChildren(parent);
        Assert.False(child.activeSelf);
        Assert.True(grandchild.activeSelf);
        GlobalUtilityScript.ActivateChildren(parent);
        Assert.True(child.activeSelf);
    }

    [Fact]
    public void SpaceAndTargetKeysActOnlyInTheirStates()
    {
        Engine.load("event");
        // Space and Alpha2 do nothing during the intro, and Space does nothing in target_select.
        // Alpha1 picks the target; Alpha3, played afterwards in wait_for_player, changes nothing.
        play("Space", "Alpha2", "70");
        Assert.Equal("target_select", state);
        play("Space", "1");
        Assert.Equal("target_select", state);
        play("Alpha1", "1", "Alpha3", "1");
        Assert.Equal("wait_for_player", state);
        Assert.Equal("10,000", text("target"));
        Assert.True(find("target10000").activeSelf);
    }
}
