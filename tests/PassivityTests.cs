/*
 * Tests the passive exercise screen and the PAS demo scripts against the host. Passive() builds
 * HandController with animatorControll, the gesture images and buttons, and the UI scripts, and
 * loads a config of rest, middle and maximum angles. Host calls are recorded as text, and Args
 * pulls out one method's arguments. Helpers build named bone sets for either hand, read joint
 * angles and set private fields by reflection. Each test then checks tints, spoken cues, glove
 * targets or bone angles over simulated time.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Passive exercise (2001/2002) and the PAS demos (1001-1004).</summary>
public class PassivityTests : EngineTest
{
    static readonly string[] Gestures = { "Fist", "ThumbIndex", "ThumbMiddle", "ThumbRing", "ThumbPinky", "StretchIndex", "StretchMiddle",
        "StretchRing", "StretchPinky", "StretchFourFingers", "SphericalGrab", "CylindricalGrab", "ThreeFingersGrab", "FiveFingersGrab" };
    /// <summary>
    /// Pinky bones are numbered 2 to 4, matching the names the scripts look up.
    /// </summary>
    static readonly string[] Bones = { "thumb1", "thumb2", "thumb3", "index1", "index2", "index3", "middle1", "middle2", "middle3",
        "ring1", "ring2", "ring3", "pinky2", "pinky3", "pinky4" };
    /// <summary>
    /// The first five config values: the angles the glove returns to between targets.
    /// </summary>
    const string Rest = "5 6 7 8 9";
    Text stopText;

    static void Set(object o, string field, object value)
    {
        // Looks up public and private instance fields, so private members such as HandAnimator and
        // HandID can be set; a missing field name makes GetField return null and SetValue then
        // throws.
        o.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
    }

    static GameObject Hand(string side, GameObject root)
    {
        // Every bone starts at z = 5, so a joint that still reads 5 was not driven.
        foreach (string b in Bones) Child(root, b + side).transform.localEulerAngles = new Vector3(0, 0, 5);
        return root;
    }

    static float Z(string bone) { return GameObject.Find(bone).transform.localEulerAngles.z; }

    string[] Args(string method)
    {
        // Recorded calls look like method(args), and this keeps the text between the parentheses;
        // for example, sendToLowerComputer(5 6 7 8 9) gives 5 6 7 8 9.
        return host.Calls.Where(c => c.StartsWith(method + "(")).Select(c => c.Substring(method.Length + 1).TrimEnd(')')).ToArray();
    }

    /// <summary>The passive exercise screen: HandController, the gesture images under All, the buttons under ALL, the button scripts on "UI".</summary>
    animatorControll Passive()
    {
        // Fifteen values: rest 5 to 9, a middle set of 90 to 94, and maxima of 180 to 140 from
        // thumb to pinky; the targets below are built from them.
        host.ConfigArray = (Rest + " 90 91 92 93 94 180 170 160 150 140").Split(' ');
        GameObject hc = new GameObject("HandController");
        animatorControll a = hc.AddComponent<animatorControll>();
        Set(a, "HandAnimator", hc.AddComponent<Animator>());
        a.All = new GameObject("All");
        GameObject all = new GameObject("ALL");
        foreach (string g in Gestures) { Child(a.All, g).AddComponent<Image>(); Child(all, g).AddComponent<Button>(); }
        stopText = NewText("StopText");
        GameObject ui = new GameObject("UI");
        ui.AddComponent<passivityClick>().PressStopText = stopText;
        ui.AddComponent<GetStop>().PressStopText = stopText;
        return a;
    }

    static void Click(string button) { GameObject.Find("UI").SendMessage(button); }

    static Color Tint(string gesture) { return GameObject.Find(gesture).GetComponent<Image>().color; }

    [Fact]
    public void AGestureButtonTintsItSpeaksAndDrivesTheGloveToTheTargetAndRestIn4Seconds()
    {
        Passive();
        RunFrames(1);
        Click("ThumbIndex");
        RunSeconds(4.2f);
        Assert.Equal(Color.green, Tint("ThumbIndex"));
        Assert.Equal(Color.white, Tint("Fist"));
        Assert.Equal(new[] { "开始训练对食指, 6" }, Args("u3dTTS"));
        // Target and rest alternate about every 2 seconds, so 4.2 seconds give target, rest,
        // target.
        Assert.Equal(new[] { "180 170 7 8 9", Rest, "180 170 7 8 9" }, Args("sendToLowerComputer"));
    }

    // The two hand models under HandChoose, hidden until passivitySameHand shows the one the glove mode chooses.
    void ChooseHand(string mode)
    {
        host.GloveMode = mode;
        // The middle-finger status of 80 is half its maximum of 160.
        host.ComponentStatus = "0 0 80 0 0".Split(' ');
        GameObject choose = new GameObject("HandChoose");
        // Both models start hidden; child 0 is the left hand and child 1 the right.
        Hand("_l", Child(choose, "left")).SetActive(false);
        Hand("_r", Child(choose, "right")).SetActive(false);
    }

    [Fact]
    public void ExerciseAllStartsOnTheFistAndTakesTheNextGestureAfter80Seconds()
    {
        ChooseHand("1 0");
        Passive();
        new GameObject("Hand").AddComponent<passivitySameHand>();
        RunFrames(1);
        Click("ExerciseAll");
        // ExerciseAll begins on Fist, and only Fist's target and rest go out in the first 10
        // seconds; by 81 seconds the next gesture has taken over.
        RunSeconds(10);
        Assert.Equal(new[] { "开始训练握拳, 6" }, Args("u3dTTS"));
        Assert.Equal(Color.green, Tint("Fist"));
        Assert.Equal(new[] { "180 170 160 150 140", Rest }, Args("sendToLowerComputer").Distinct());
        Assert.Equal(5f, GameObject.Find("middle3_r").transform.localEulerAngles.y);
        RunSeconds(71);
        Assert.Equal(Color.green, Tint("ThumbIndex"));
        Assert.Equal(Color.white, Tint("Fist"));
        Assert.Equal("开始训练对食指, 6", Args("u3dTTS").Last());
    }

    [Fact]
    public void TheFullSequenceWrapsToItsFirstGesture()
    {
        animatorControll a = Passive();
        RunFrames(1);
        // Fist after 81 seconds, then StretchRing again 80 seconds later, shows that the
        // two-gesture list wraps to its first entry.
        a.ExerciseALL(new[] { GestureType.StretchRing, GestureType.Fist });
        RunFrames(1);
        HostActivity.UnitySendMessage("HandController", "AddState1", "");
        RunSeconds(81);
        Assert.Equal(Color.green, Tint("Fist"));
        RunSeconds(80);
        Assert.Equal(Color.green, Tint("StretchRing"));
        Assert.Equal(Color.white, Tint("Fist"));
    }

    [Fact]
    public void AGestureOnlyTheAnimatorShowsHoldsTheGloveAtRestAndClearsTheTint()
    {
        animatorControll a = Passive();
        RunFrames(1);
        // Normal drives only the animator: once it runs, every send is the rest pose and no button
        // stays tinted.
        a.ExerciseALL(new[] { GestureType.Fist, GestureType.Normal });
        RunSeconds(81);
        int sent = Args("sendToLowerComputer").Length;
        RunSeconds(8);
        Assert.Equal(new[] { Rest }, Args("sendToLowerComputer").Skip(sent).Distinct());
        Assert.Equal(Color.white, Tint("Fist"));
        Assert.Equal("开始训练无状态, 6", Args("u3dTTS").Last());
    }

    [Fact]
    public void PressStopPausesTheGloveAndButtonsAndTheHostsPressStopUpToDownResumes()
    {
        Passive();
        RunFrames(1);
        Click("Fist");
        RunFrames(2);
        Click("PressStop");
        // With timeScale at 0, nothing is sent for 5 seconds; the stop text changes label and
        // every gesture button stays locked until the host sends PressStopUpToDown.
        int sent = Args("sendToLowerComputer").Length;
        RunSeconds(5);
        Assert.Equal(sent, Args("sendToLowerComputer").Length);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("开始", stopText.text);
        Assert.All(GameObject.Find("ALL").GetComponentsInChildren<Button>(), b => Assert.False(b.interactable));
        HostActivity.UnitySendMessage("UI", "PressStopUpToDown", "");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("暂停", stopText.text);
        Assert.All(GameObject.Find("ALL").GetComponentsInChildren<Button>(), b => Assert.True(b.interactable));
    }

    [Theory]
    [InlineData("Fist", "180 170 160 150 140", "握拳")]
    [InlineData("ThumbIndex", "180 170 7 8 9", "对食指")]
    [InlineData("ThumbMiddle", "180 6 160 8 9", "对中指")]
    [InlineData("ThumbRing", "180 6 7 150 9", "对无名指")]
    [InlineData("ThumbPinky", "180 6 7 8 140", "对小拇指")]
    [InlineData("StretchIndex", "5 170 7 8 9", "伸食指")]
    [InlineData("StretchMiddle", "5 6 160 8 9", "伸中指")]
    [InlineData("StretchRing", "5 6 7 150 9", "伸无名指")]
    [InlineData("StretchPinky", "5 6 7 8 140", "伸小拇指")]
    [InlineData("StretchFourFingers", "5 170 160 150 140", "伸四指")]
    [InlineData("SphericalGrab", "162 153 144 135 126", "球状抓握")]
    [InlineData("CylindricalGrab", "153 136 128 120 112", "柱状抓握")]
    [InlineData("ThreeFingersGrab", "90 91 92 8 9", "三指抓握")]
    [InlineData("FiveFingersGrab", "90 91 92 93 94", "五指抓握")]
    public void EachGestureSendsItsTargetBuiltFromTheConfigAndSpeaksItsName(string button, string target, string name)
    {
        // Worked targets: ThumbIndex puts thumb and index at their maxima of 180 and 170, the rest
        // at 7 8 9. SphericalGrab is 0.9 of each maximum (180 to 162, 140 to 126). CylindricalGrab
        // is 0.85 of the thumb (153) and 0.8 of the others (170 to 136). The three- and
        // five-finger grabs use the middle set.
        Passive();
        RunFrames(1);
        Click(button);
        RunFrames(1);
        Assert.Equal(new[] { target }, Args("sendToLowerComputer"));
        Assert.Equal(new[] { "开始训练" + name + ", 6" }, Args("u3dTTS"));
    }

    [Fact]
    public void AGestureChosenWithinThe2SecondSendWindowReachesTheGloveOnlyInTheNextCycle()
    {
        Passive();
        RunFrames(1);
        Click("Fist");
        RunSeconds(1);
        Click("ThumbIndex");
        RunSeconds(1.5f);
        // Fist goes out at once and rest 2 seconds later; ThumbIndex, chosen at 1 second, is first
        // sent in the following cycle, by about 4.2 seconds.
        Assert.Equal(new[] { "180 170 160 150 140", Rest }, Args("sendToLowerComputer"));
        RunSeconds(1.7f);
        Assert.Equal("180 170 7 8 9", Args("sendToLowerComputer").Last());
    }

    [Theory]
    [InlineData("1 0", "_r", 1)]
    [InlineData("0 1", "_l", 0)]
    public void TheHandChosenByGloveModeFollowsTheComponentStatusScaledByTheMaxima(string mode, string side, int shown)
    {
        ChooseHand(mode);
        Passive();
        new GameObject("Hand").AddComponent<passivitySameHand>();
        RunFrames(1);
        Click("Fist");
        RunFrames(1);
        // Status 80 against a maximum of 160 gives half bend, 36 on middle2 and 18 on middle3 of
        // the chosen hand, while the other model stays hidden.
        Assert.Equal(36f, Z("middle2" + side), 3);
        Assert.Equal(18f, Z("middle3" + side), 3);
        Assert.False(GameObject.Find("HandChoose").transform.GetChild(1 - shown).gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false, 40f)]
    [InlineData(true, 0f)]
    public void TheLeftHandFollowsTheFingerArrayOrOpensWhenTheHostFails(bool hostFails, float indexMiddleJoint)
    {
        // Without the host the reading fails and index2_l must open to 0; with the host, an index
        // reading of 100 gives 40, a factor of 0.4.
        if (hostFails) Engine.Reset();
        host.FingerArray = "0 100 0 0 0".Split(' ');
        Hand("_l", new GameObject("left"));
        new GameObject("Left").AddComponent<passivityLeft>();
        RunFrames(1);
        Assert.Equal(indexMiddleJoint, Z("index2_l"), 3);
    }

    [Fact]
    public void ThePasDemoAnimatesAGestureThenRunsTheCuesThenTheNextGesture()
    {
        GameObject g = new GameObject("HandRobot");
        Animator anim = g.AddComponent<Animator>();
        g.AddComponent<PasAniControll1>();
        Text tip = NewText("Tip"), msg = NewText("TipMsg");
        Slider slider = Child(msg.gameObject, "Slider").AddComponent<Slider>();
        slider.gameObject.SetActive(false);
        // Timeline: the first gesture and the ready cue show by 8.2 seconds with the animator off;
        // three seconds later the counting cues start with the slider near 4; after 28 more, the
        // next gesture shows with HandGesture 16 and the animator back on.
        RunSeconds(8.2f);
        Assert.Equal("握拳", tip.text);
        Assert.Equal("准备", msg.text);
        Assert.False(anim.enabled);
        RunSeconds(3);
        Assert.Equal("第一遍", msg.text);
        Assert.True(slider.gameObject.activeSelf);
        Assert.InRange(slider.value, 3.5f, 4.5f);
        RunSeconds(28);
        Assert.Equal("", msg.text);
        Assert.True(anim.enabled);
        Assert.False(slider.gameObject.activeSelf);
        Assert.Equal("伸食指", tip.text);
        Assert.Equal(16, anim.GetInteger("HandGesture"));
        // The spoken cues carry different trailing numbers: 5 for gesture names, 8 for the ready
        // and start cues, and 4 for the counts.
        Assert.Equal(new[] { "握拳, 5", "准备, 8", "开始, 8", "第一遍, 4", "第二遍, 4", "第三遍, 4", "第四遍, 4", "第五遍, 4", "伸食指, 5" }, Args("u3dTTS"));
    }

    [Fact]
    public void PasPassivityReplaysTheRecordedBendOnTheSceneSetFingerOfBothHands()
    {
        Hand("_l", new GameObject("left"));
        Hand("_r", new GameObject("right"));
        // With fingerNum 2, index2_l reads 8 after one frame and has changed by 1 second, with
        // both hands in step, while ring2_l keeps its starting 5.
        new GameObject("P").AddComponent<PASpassivity>().fingerNum = 2;
        RunFrames(1);
        Assert.Equal(8f, Z("index2_l"), 3);
        RunSeconds(1);
        Assert.NotEqual(8f, Z("index2_l"), 3);
        Assert.Equal(Z("index2_l"), Z("index2_r"));
        Assert.Equal(5f, Z("ring2_l"));
    }

    [Fact]
    public void HandExerciseShowsSectionsTheirGesturesAndTheResultRows()
    {
        GameObject g = new GameObject("HandRobot");
        Animator anim = g.AddComponent<Animator>();
        handExercise h = g.AddComponent<handExercise>();
        Text tip = NewText("Tip"), section = NewText("TipState");
        GameObject result = new GameObject("resultUI");
        for (int i = 0; i < 8; i++) Child(result, "row" + i).SetActive(false);
        RunFrames(1);
        Assert.Equal("第2节", section.text);
        Assert.Equal("握拳", tip.text);
        // Each gesture also logs its glove angles joined by semicolons, 180 per finger for the
        // fist.
        Assert.Contains("180;180;180;180;180", Engine.Logged);
        h.AddState1();
        h.AddState1();
        RunFrames(1);
        Assert.Equal("对食指", tip.text);
        Assert.Equal(2, anim.GetInteger("HandGesture"));
        Assert.Contains("90;90;0;0;0", Engine.Logged);
        Input.PressKey(KeyCode.A);
        RunFrames(2);
        Assert.Equal("第3节", section.text);
        Assert.Equal("拇指对掌", tip.text);
        Input.PressKey(KeyCode.A);
        RunFrames(2);
        for (int i = 0; i < 3; i++) h.AddState1();
        RunFrames(1);
        Assert.Equal("伸小指", tip.text);
        h.AddState1();
        // After a section's last gesture the tip asks for the A key; the exercise starts at
        // section 2, and by section 5 all eight result rows are shown.
        Assert.Equal("按A键进入下一节", tip.text);
        Input.PressKey(KeyCode.A);
        RunFrames(2);
        Assert.Equal("第5节", section.text);
        Assert.All(Enumerable.Range(0, 8), i => Assert.True(result.transform.GetChild(i).gameObject.activeSelf));
    }

    [Fact]
    public void FistBendsTheRightHandTo180ThenOpens()
    {
        Hand("_r", new GameObject("right"));
        new GameObject("F").AddComponent<fist>();
        float peak = 0;
        bool opened = false;
        // Capped at 1200 frames, the loop stops on the first frame after the peak of 90 at which
        // index3_r is back under 1 degree.
        for (int i = 0; i < 1200 && !opened; i++)
        {
            RunFrames(1);
            float z = Z("index3_r");
            peak = System.Math.Max(peak, z);
            opened = peak > 89.9f && z < 1;
        }
        Assert.Equal(90f, peak, 2);
        Assert.True(opened);
    }

    [Theory]
    [InlineData("finger", false)]
    [InlineData("Untagged", true)]
    public void CounthandCountsUntilAFingerEntersTheCounter(string tag, bool movesOn)
    {
        Hand("_l", new GameObject("hand_left_prefab")).AddComponent<Counthand>();
        CounterInit counter = new GameObject("Counter").AddComponent<CounterInit>();
        RunFrames(5);
        float ring = Z("ring2_l");
        GameObject other = new GameObject("tip");
        other.tag = tag;
        // A finger-tagged entry stops the counting hand, so ring2_l keeps its angle; an Untagged
        // one lets it move on.
        counter.gameObject.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
        RunFrames(20);
        Assert.Equal(movesOn, Z("ring2_l") != ring);
    }

    [Theory]
    [InlineData(false, "1", 40f, 20f)]
    [InlineData(false, "0", 20f, 40f)]
    [InlineData(true, "1", 40f, 20f)]
    [InlineData(true, "0", 20f, 40f)]
    public void BothHandModelsFollowTheTwoGlovesSwappedByHandIdAndPauseFreezesTheSecond(bool mirror, string handId, float first, float second)
    {
        // Index readings of 100 on the finger array and 50 on the component status give 40 and 20,
        // the 0.4 factor; HandID 1 puts the array on the left model, and 0 swaps the sides.
        host.FingerArray = "0 100 0 0 0".Split(' ');
        host.ComponentStatus = "0 50 0 0 0".Split(' ');
        GameObject example = new GameObject("ExampleHand");
        Child(example, "ex0");
        Child(example, "ex1");
        Hand("_l", new GameObject("left"));
        Hand("_r", new GameObject("right"));
        GameObject go = new GameObject("Hands");
        MonoBehaviour b = mirror ? go.AddComponent<MIROROGameHand>() : (MonoBehaviour)go.AddComponent<PASHand>();
        Text clock = NewText("Clock");
        Set(b, "TrainTimeShow", clock);
        Set(b, "HandID", handId);
        RunSeconds(65.1f);
        // 65.1 seconds are shown as 00:01:05, in hours, minutes and seconds.
        Assert.Equal("00:01:05", clock.text);
        Assert.Equal(first, Z("index2_l"), 3);
        Assert.Equal(second, Z("index2_r"), 3);
        // After PressStopUpToDown the readings swap; the left model follows its new value while
        // index2_r stays frozen, so both show the second angle.
        HostActivity.UnitySendMessage("Hands", "PressStopUpToDown", "");
        host.FingerArray = "0 50 0 0 0".Split(' ');
        host.ComponentStatus = "0 100 0 0 0".Split(' ');
        RunFrames(1);
        Assert.Equal(second, Z("index2_l"), 3);
        Assert.Equal(second, Z("index2_r"), 3);
    }
}
