/*
 * Plays the fly game scene by scene: the constructor maps FlyGameStage0 to the menu builder and
 * stages 1 to 3 to one stage builder, and Play loads the menu before any stage so its UIControl
 * keeps the grade and clock. Tests then act as the player through the host's finger readings,
 * keys, the mouse or OnCollisionEnter2D messages, and check texts, the active scene, static
 * FinishUi fields and the calls the host records. The builders' names and tags must match what the
 * game scripts look up.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FlyGameTests : EngineTest
{
    /// <summary>
    /// These fields are static and outlive a test, so each run starts with the finish cleared, a
    /// zero score and camera panning on.
    /// </summary>
    public FlyGameTests()
    {
        FinishUi.isFinish = false;
        FinishUi.MyScore = 0;
        CameraControl.SceneScale = true;
        SceneManager.Register("FlyGameStage0", Menu);
        for (int i = 1; i < 4; i++) SceneManager.Register("FlyGameStage" + i, Stage);
    }

    static void Menu()
    {
        GameObject ui = new GameObject("UIControl");
        ui.AddComponent<UIControl>();
        new GameObject("Menu").AddComponent<AngryBirds00Control>().UIControl = ui;
    }

    // A stage as its scene holds it: clock texts, the result panel as the canvas's fifth child, a pig, the catapult, the swing with a bird on it.
    static void Stage()
    {
        NewText("GradeNum");
        NewText("TimeNum");
        GameObject canvas = new GameObject("Canvas");
        for (int i = 0; i < 4; i++) Child(canvas, "Panel" + i);
        GameObject result = Child(canvas, "ResultUI");
        result.AddComponent<Animator>();
        Child(result, "ResultGradeUI").AddComponent<Text>();
        Child(result, "ResultTimeUI").AddComponent<Text>();
        // The result panel starts hidden and is expected to appear when the last stage clears; the
        // control gets it through this field and the tests by child index, since GameObject.Find
        // skips inactive objects.
        result.SetActive(false);
        new GameObject("Control").AddComponent<AngryBirds01Control>().ResultUI = result;
        Block(typeof(Pig1));
        Catapult();
        GameObject smoke = Smoke();
        GameObject bird = Body("Bird", "Bird1");
        bird.GetComponent<Rigidbody2D>().isKinematic = true;
        bird.AddComponent<SpringJoint2D>();
        Bird2 fly = bird.AddComponent<Bird2>();
        fly.smoke1 = fly.smoke2 = smoke;
        fly.FlySound = new AudioClip();
        Resources.Register("Bird", bird);
        GameObject swing = new GameObject("XuanZhuanZX");
        swing.AddComponent<MakeNewBird>().BirdPrefab = bird;
        // The stage opens with one clone on the swing, named Bird(Clone), which is how the tests
        // find the bird in play.
        UnityEngine.Object.Instantiate(bird).transform.SetParent(swing.transform);
    }

    static void Catapult()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        new GameObject("CatapultLeft").AddComponent<LineRenderer>().transform.position = new Vector3(-0.5f, 0, 0);
        GameObject right = new GameObject("CatapultRight");
        right.AddComponent<LineRenderer>();
        right.AddComponent<Rigidbody2D>();
    }

    static GameObject Smoke()
    {
        GameObject smoke = new GameObject("Smoke");
        smoke.AddComponent<Smoke1>();
        Resources.Register("Smoke", smoke);
        return smoke;
    }

    static GameObject Body(string name, string tag)
    {
        // A bird or block needs all of these: breaking hides the sprite and disables the collider
        // while starting the particles and the sound.
        GameObject go = new GameObject(name) { tag = tag };
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<CircleCollider2D>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<ParticleSystem>();
        go.AddComponent<AudioSource>();
        return go;
    }

    static Component Add(GameObject go, Type type)
    {
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }

    // A pig or a block whose bands are speeds 2, 4, 6 and 8 (squared 4, 16, 36, 64), its sprites named s1-s3.
    static GameObject Block(Type type)
    {
        // Only a pig carries the Pig1 tag, which is what the finish test counts as a pig left.
        GameObject go = Body(type.Name, type == typeof(Pig1) ? "Pig1" : "Untagged");
        Component block = Add(go, type);
        // Pig1, Wood1 and Wood2 share these public field names, so one loop sets the thresholds by
        // name on any of them.
        for (int i = 1; i <= 4; i++) type.GetField("damageImpactSpeedSqr" + i).SetValue(block, 4f * i * i);
        for (int i = 1; i <= 3; i++) type.GetField("sprite" + i).SetValue(block, new Sprite { name = "s" + i });
        return go;
    }

    static Collision2D Hit(float speed)
    {
        // Only relative speed counts: 7 squares to 49, between the third and fourth thresholds, 36
        // and 64.
        return new Collision2D { relativeVelocity = new Vector2(speed, 0) };
    }

    static void Play(int stage)
    {
        // The menu always comes first, with a frame for its start-up, because only it creates the
        // UIControl the stages use; Play(0) stops there.
        SceneManager.LoadScene("FlyGameStage0");
        RunFrames(1);
        if (stage > 0) SceneManager.LoadScene("FlyGameStage" + stage);
        RunFrames(1);
    }

    static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void ClearingAStageLoadsTheNextKeepingTheGrade()
    {
        Play(0);
        AngryBirds00Control menu = GameObject.Find("Menu").GetComponent<AngryBirds00Control>();
        menu.Back();
        menu.StartGame();
        RunFrames(1);
        Assert.Equal("FlyGameStage1", SceneManager.GetActiveScene().name);
        // A speed-7 hit breaks the pig, and the grade shows 500 after the next frame.
        GameObject.Find("Pig1").SendMessage("OnCollisionEnter2D", Hit(7));
        RunFrames(1);
        Assert.Equal("500", TextOf("GradeNum"));
        // About four seconds after the last pig breaks, the next stage has loaded, with the grade
        // and the minutes:seconds clock carried over, TimeAll just under 120, MyScore at 3 and
        // only a pause asked of the host.
        RunSeconds(4.2f);
        Assert.Equal("FlyGameStage2", SceneManager.GetActiveScene().name);
        UIControl ui = GameObject.Find("UIControl").GetComponent<UIControl>();
        Assert.Equal("500", TextOf("GradeNum"));
        Assert.Equal("0:04", TextOf("TimeNum"));
        Assert.InRange(ui.TimeAll, 119f, 120f);
        Assert.Equal(3, FinishUi.MyScore);
        Assert.Equal(new[] { "makePauseUnity()" }, host.Calls);
    }

    [Fact]
    public void TheLastStageShowsTheResultThenExitSendsTheGradeAndResetStartsOver()
    {
        Play(3);
        GameObject result = GameObject.Find("Canvas").transform.GetChild(4).gameObject;
        // At 65.5 s the clock reads 1:05, that is 65 whole seconds as minutes and two-digit
        // seconds.
        RunSeconds(65.5f);
        GameObject.Find("Pig1").SendMessage("OnCollisionEnter2D", Hit(7));
        RunFrames(1);
        Assert.Equal("1:05", TextOf("TimeNum"));
        RunSeconds(4.2f);
        // Stage 3 is the last, so clearing it keeps the scene and instead shows ResultUI with
        // DiffenertLevel 3, hides Panel3 and leaves no swing to be found.
        Assert.Equal("FlyGameStage3", SceneManager.GetActiveScene().name);
        Assert.True(result.activeSelf);
        Assert.Equal(3, result.GetComponent<Animator>().GetInteger("DiffenertLevel"));
        Assert.False(GameObject.Find("Canvas").transform.GetChild(3).gameObject.activeSelf);
        Assert.Null(GameObject.Find("XuanZhuanZX"));
        Assert.Equal(3, FinishUi.MyScore);
        // Two seconds later the result texts are filled: 1分9秒 is 69 whole seconds, about the 65.5
        // + 4.2 s played before the panel showed, so those later two seconds are not added.
        RunSeconds(2);
        Assert.Equal("500", TextOf("ResultGradeUI"));
        Assert.Equal("1分9秒", TextOf("ResultTimeUI"));

        AngryBirds01Control control = GameObject.Find("Control").GetComponent<AngryBirds01Control>();
        // ExitGame sends the grade and then pauses; reset() returns to stage 1 with grade and
        // clock at zero.
        control.ExitGame();
        Assert.Equal(new[] { "sendToAndroidGameResult(500)", "makePauseUnity()" }, host.Calls);
        control.reset();
        RunFrames(1);
        Assert.Equal("FlyGameStage1", SceneManager.GetActiveScene().name);
        Assert.Equal("0", TextOf("GradeNum"));
        Assert.Equal("0:00", TextOf("TimeNum"));
    }

    [Fact]
    public void AnOpenHandLaunchesTheBirdAndAClosedHandBringsTheNextOnceItIsGone()
    {
        // Four readings of 30 keep the hand closed, and the swing turns at 20 degrees a second
        // from 322.
        host.FingerArray = new[] { "0", "30", "30", "30", "30" };
        Play(1);
        Transform swing = GameObject.Find("XuanZhuanZX").transform;
        Assert.Equal(322 + Time.time * 20, swing.localEulerAngles.z, 3);
        GameObject bird = GameObject.Find("Bird(Clone)");
        // Readings 120, 100, 130 and 110 average 115, over 110, so the bird launches: joint on,
        // body dynamic, sound playing, right band snapped to the left anchor and a smoke clone
        // made.
        host.FingerArray = new[] { "0", "120", "100", "130", "110" };
        RunFrames(1);
        float held = swing.localEulerAngles.z;
        Assert.True(bird.GetComponent<SpringJoint2D>().enabled);
        Assert.False(bird.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(bird.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(GameObject.Find("CatapultLeft").transform.position, GameObject.Find("CatapultRight").GetComponent<LineRenderer>().GetPosition(1));
        Assert.NotNull(GameObject.Find("Smoke(Clone)"));

        // While the bird is out, a closed hand leaves the swing at its launch angle; only once the
        // bird is gone does it bring the next.
        host.FingerArray = new[] { "0", "30", "30", "30", "30" };
        RunFrames(10);
        Assert.Equal(held, swing.localEulerAngles.z);
        // By 4.1 s after a slow hit the bird's sprite is hidden and its particles play; 0.6 s
        // later it and its smoke are gone and one fresh kinematic clone hangs on the swing.
        bird.SendMessage("OnCollisionEnter2D", Hit(1));
        RunSeconds(4.1f);
        Assert.False(bird.GetComponent<SpriteRenderer>().enabled);
        Assert.True(bird.GetComponent<ParticleSystem>().isPlaying);
        RunSeconds(0.6f);
        // Unity's == treats a destroyed object as null though the C# reference is not, so
        // Assert.Null would miss the destruction.
        Assert.True(bird == null);
        Assert.Null(GameObject.Find("Smoke(Clone)"));
        GameObject next = GameObject.Find("Bird(Clone)");
        Assert.True(next.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Single(GameObject.FindGameObjectsWithTag("Bird1"));
    }

    [Theory]
    [InlineData("0 110 110 110 110", false, false)]
    [InlineData("0 111 110 110 110", false, true)]
    [InlineData("0 30 30 30 30", true, true)]
    [InlineData("0 120 120", false, false)]
    public void Bird2LaunchesOnAMeanOver110OrSpace(string fingers, bool space, bool launched)
    {
        Play(1);
        // Only entries 1 to 4 are averaged: 111, 110, 110, 110 gives 110.25 and launches, four
        // 110s give exactly 110 and do not, and three entries never launch, even at 120. Space
        // launches whatever the fingers read.
        host.FingerArray = fingers.Split(' ');
        if (space) Input.PressKey(KeyCode.Space);
        RunFrames(1);
        Assert.Equal(!launched, GameObject.Find("Bird(Clone)").GetComponent<Rigidbody2D>().isKinematic);
    }

    [Theory]
    [InlineData("0 40 40 40 40", 0)]
    [InlineData("0 39 40 40 40", 1)]
    [InlineData("0 10 10", 0)]
    public void MakeNewBirdSpawnsOneBirdOnAMeanUnder40(string fingers, int birds)
    {
        Play(1);
        // The clone is hidden so that, with CanClone set, the tag count covers only new birds:
        // entries 1 to 4 averaging below 40 spawn one, as 39.75 from 39, 40, 40, 40 does, and
        // three frames still give only one.
        GameObject.Find("Bird(Clone)").SetActive(false);
        GameObject.Find("XuanZhuanZX").GetComponent<MakeNewBird>().CanClone = true;
        host.FingerArray = fingers.Split(' ');
        RunFrames(3);
        Assert.Equal(birds, GameObject.FindGameObjectsWithTag("Bird1").Length);
    }

    [Theory]
    [InlineData(6f, 0f, 4f, 0f)]
    [InlineData(2f, -3f, 2f, -2.57f)]
    [InlineData(0f, -2f, 0f, -1f)]
    public void Bird1DragIsClampedAndReleaseLaunchesWithTheCamera(float x, float y, float ex, float ey)
    {
        Catapult();
        GameObject go = Body("Bird", "Bird1");
        go.AddComponent<SpringJoint2D>().connectedBody = GameObject.Find("CatapultRight").GetComponent<Rigidbody2D>();
        Bird1 bird = go.AddComponent<Bird1>();
        bird.MainCamera = Camera.main;
        bird.smoke1 = bird.smoke2 = Smoke();
        bird.catapultLineLeft = GameObject.Find("CatapultLeft").GetComponent<LineRenderer>();
        bird.catapultLineRight = GameObject.Find("CatapultRight").GetComponent<LineRenderer>();
        go.SendMessage("initBird");
        go.SendMessage("OnMouseDown");
        // Mouse coordinates are screen pixels, 108 to a world unit around (960, 540), so x = 6
        // asks for six units right; ex and ey are where the drag is held.
        Input.mousePosition = new Vector3(960 + x * 108, 540 + y * 108, 0);
        RunFrames(1);
        Assert.Equal(ex, go.transform.position.x, 3);
        Assert.Equal(ey, go.transform.position.y, 3);
        go.SendMessage("OnMouseUp");
        RunFrames(1);
        Assert.False(go.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(go.GetComponent<SpringJoint2D>().enabled);
        Assert.Equal(ey, Camera.main.transform.position.y, 3);
        Assert.True(CameraControl.SceneScale);
    }

    [Theory]
    [InlineData(typeof(Pig1), 2f, null)]
    [InlineData(typeof(Pig1), 3f, "s1")]
    [InlineData(typeof(Pig1), 4f, null)]
    [InlineData(typeof(Pig1), 5f, "s2")]
    [InlineData(typeof(Pig1), 6f, null)]
    [InlineData(typeof(Pig1), 7f, "broken")]
    [InlineData(typeof(Wood1), 6f, null)]
    [InlineData(typeof(Wood1), 7f, "s3")]
    [InlineData(typeof(Wood1), 8f, null)]
    [InlineData(typeof(Wood1), 9f, "broken")]
    [InlineData(typeof(Wood2), 3f, "s1")]
    [InlineData(typeof(Wood2), 9f, "broken")]
    public void ImpactBandsChangeTheSpriteAndTheTopBandBreaks(Type type, float speed, string outcome)
    {
        Play(0);
        GameObject go = Block(type);
        RunFrames(1);
        // Speeds square against 4, 16, 36 and 64: 3 gives 9, between 4 and 16, so s1, and 5 gives
        // s2; a speed exactly on a bound (2, 4, 6, 8) leaves the sprite null. A pig breaks at 7
        // (49) while Wood1 shows s3 there and breaks only at 9 (81); only a broken pig adds 500.
        go.SendMessage("OnCollisionEnter2D", Hit(speed));
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        bool broken = outcome == "broken";
        Assert.Equal(broken ? null : outcome, sprite.sprite == null ? null : sprite.sprite.name);
        Assert.Equal(!broken, sprite.enabled);
        Assert.Equal(!broken, go.GetComponent<Collider2D>().enabled);
        Assert.Equal(broken, go.GetComponent<ParticleSystem>().isPlaying && go.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(broken && type == typeof(Pig1) ? 500 : 0, GameObject.Find("UIControl").GetComponent<UIControl>().Grade);
    }

    [Theory]
    [InlineData(typeof(AngryBirds02Control), 0, 1, "Star1 Star2 Star3")]
    [InlineData(typeof(AngryBirds02Control), 0, 0, "Star1 Star2 Star_base3")]
    [InlineData(typeof(AngryBirds03Control), 0, 2, "Star1 Star2 Star3")]
    [InlineData(typeof(AngryBirds03Control), 0, 1, "Star1 Star2 Star_base3")]
    [InlineData(typeof(AngryBirds03Control), 0, 0, "Star1 Star_base2 Star_base3")]
    [InlineData(typeof(AngryBirds03Control), 1, 0, "Star_base1 Star_base2 Star_base3")]
    public void FinishUiShowsTheStarsForTheBirdsLeft(Type control, int pigs, int birds, string lit)
    {
        FinishUi.MyScore = 3; // as a three-star level before this one left it
        for (int i = 0; i < pigs; i++) new GameObject("Pig") { tag = "Pig1" };
        for (int i = 0; i < birds; i++) new GameObject("Bird") { tag = "Bird1" };
        // With AngryBirds02Control one bird left earns three stars and none earns two; with
        // AngryBirds03Control two, one and none earn three, two and one; a pig left earns none.
        Add(new GameObject("Control"), control);
        FinishUi finish = new GameObject("Finish").AddComponent<FinishUi>();
        finish.MainCamera = new GameObject("Main Camera").AddComponent<Camera>();
        string[] parts = { "Panel", "Star_base1", "Star_base2", "Star_base3", "Star1", "Star2", "Star3" };
        foreach (string part in parts)
        {
            GameObject go = new GameObject(part);
            go.SetActive(false);
            typeof(FinishUi).GetField(part).SetValue(finish, go);
        }
        // The panel appears between 5.9 and 6.1 s, and by then the camera size is 3.15.
        RunSeconds(5.9f);
        Assert.False(finish.Panel.activeSelf);
        RunSeconds(0.2f);
        Assert.True(finish.Panel.activeSelf);
        foreach (string part in parts)
            if (part != "Panel") Assert.Equal(Array.IndexOf(lit.Split(' '), part) >= 0, ((GameObject)typeof(FinishUi).GetField(part).GetValue(finish)).activeSelf);
        Assert.Equal(3.15f, finish.MainCamera.orthographicSize);
    }

    [Theory]
    [InlineData(typeof(MenuBtn), "OnMouseUp", "FlyGameStage0", true)]
    [InlineData(typeof(ForwardBtn), "OnMouseUp", "FlyGameStage2", true)]
    [InlineData(typeof(ReloadBtn), "OnMouseUp", "FlyGameStage1", true)]
    [InlineData(typeof(level1), "OnMouseUp", "FlyGameStage1", false)]
    [InlineData(typeof(level2), "OnMouseUp", "FlyGameStage2", false)]
    [InlineData(typeof(level3), "OnMouseUp", "FlyGameStage3", false)]
    [InlineData(typeof(SceneChanger), "OnMouseDown", "FlyGameStage3", false)]
    public void SceneButtonsLoadTheirScene(Type button, string click, string scene, bool clearsFinish)
    {
        FinishUi.isFinish = true;
        Time.timeScale = 0;
        GameObject go = new GameObject("Button");
        Component b = Add(go, button);
        // FlyGameStage has twelve characters, so character 12 is the stage digit: FlyGameStage2
        // gives '2' - '0' = 2.
        if (button.GetField("SceneIndex") != null) button.GetField("SceneIndex").SetValue(b, scene[12] - '0');
        if (button == typeof(SceneChanger)) ((SceneChanger)b).SceneName = scene;
        go.SendMessage(click);
        // The load happens within the click, with no frame run; only SceneChanger restores
        // timeScale to 1 and only the first three buttons clear isFinish.
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(!clearsFinish, FinishUi.isFinish);
        Assert.Equal(button == typeof(SceneChanger) ? 1f : 0f, Time.timeScale);
    }

    [Fact]
    public void TheSwitchSavesTheSettingAndTheCameraAnimationFollowsIt()
    {
        // A fresh folder each run, so no setting file exists and the first switch saves the
        // default, true.
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        Switch first = NewSwitch();
        RunFrames(1);
        Assert.True(first.OpenIcon.activeSelf);
        Assert.Equal("{\"AnimSwitch\":true}", SavedSetting());
        first.gameObject.SendMessage("OnMouseUp");
        Assert.False(first.OpenIcon.activeSelf);
        Assert.True(first.CloseIcon.activeSelf);
        Assert.Equal("{\"AnimSwitch\":false}", SavedSetting());

        Switch second = NewSwitch();
        Animator anim = new GameObject("Camera").AddComponent<Animator>();
        anim.gameObject.AddComponent<CameraAnimationControl>();
        RunFrames(1);
        Assert.True(second.CloseIcon.activeSelf);
        Assert.False(anim.enabled);
    }

    static Switch NewSwitch()
    {
        Switch s = new GameObject("Switch").AddComponent<Switch>();
        s.OpenIcon = new GameObject("Open");
        s.CloseIcon = new GameObject("Close");
        return s;
    }

    static string SavedSetting()
    {
        return File.ReadAllText(Path.Combine(Application.dataPath, "AnimatonSwitchFile")).Trim();
    }

    [Theory]
    [InlineData(null, true)]
    [InlineData("{\"AnimSwitch\":true}", true)]
    [InlineData("{\"AnimSwitch\":false}", false)]
    [InlineData("{\"AnimSwitch\":\"off\"}", true)]
    public void CameraAnimationStopsOnlyWhenTheSavedSettingIsOff(string saved, bool running)
    {
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        // No file or a true setting leaves the Animator running and only false stops it; a string
        // value fails to read as a bool, logging an InvalidCast and leaving it running.
        if (saved != null) FileUtils.SaveFile(Application.dataPath, "AnimatonSwitchFile", saved);
        Animator anim = new GameObject("Camera").AddComponent<Animator>();
        anim.gameObject.AddComponent<CameraAnimationControl>();
        RunFrames(1);
        Assert.Equal(running, anim.enabled);
        Assert.Equal(saved != null && saved.Contains("\"off"), Engine.Logged.Exists(l => l.StartsWith("InvalidCast")));
    }

    [Fact]
    public void MenuButtonsSwapThePanelsAndExitQuits()
    {
        GameObject main = new GameObject("Main"), settings = new GameObject("Settings"), exit = new GameObject("Exit");
        settings.SetActive(false);
        exit.SetActive(false);
        Setting open = new GameObject("SettingBtn").AddComponent<Setting>();
        open.MainUi = main;
        open.SettingUi = settings;
        Closing close = new GameObject("CloseBtn").AddComponent<Closing>();
        close.MainUi = main;
        close.SettingUi = settings;
        Exiting quit = new GameObject("ExitBtn").AddComponent<Exiting>();
        quit.MainUi = main;
        quit.ExitingUi = exit;
        open.gameObject.SendMessage("OnMouseUp");
        Assert.False(main.activeSelf);
        Assert.True(settings.activeSelf);
        close.gameObject.SendMessage("OnMouseUp");
        Assert.True(main.activeSelf);
        Assert.False(settings.activeSelf);
        quit.gameObject.SendMessage("OnMouseUp");
        Assert.False(main.activeSelf);
        Assert.True(exit.activeSelf);
        Assert.True(Application.QuitRequested);
    }
}
