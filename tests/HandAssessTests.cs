/*
 * Runs the hand assessment on a built scene: Build creates the canvas panels, bone sets and
 * example hands the scripts look up, then adds PASassesstest, assessTimeEdit and AssessAniControll
 * to HandController. Feed sets the host's finger reading and runs the engine, so each test is a
 * timed sequence of readings checked through the live slots, the hold slider, the tip texts and
 * the result table.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Hand assessment (3001): PASassesstest, assessTimeEdit, AssessAniControll and PictureControl on "HandController".</summary>
public class HandAssessTests : EngineTest
{
    GameObject hand, canvas;
    AssessAniControll ani;
    assessTimeEdit timer;
    Slider slider;

    /// <summary>Builds the objects the assessment scripts look up, with both hands' bones under "HandChoose".</summary>
    void Build()
    {
        // Configuration values the host supplies; the expected scores below depend on them.
        host.ConfigArray = "0 0 0 0 0 90 90 90 90 90 120 160 180 180 150".Split(' ');
        canvas = new GameObject("Canvas");
        foreach (string name in new[] { "Title", "Live", "result", "resultUI", "Hold" }) Child(canvas, name);
        // Six Angle slots with one Value text each; Live(n) reads slot n's text.
        for (int i = 0; i < 6; i++) Child(Child(Panel("result"), "Angle" + i), "Value").AddComponent<Text>();
        for (int i = 0; i < 8; i++)
        {
            // A grid of eight hidden columns of four rows each; Cell(column, row) reads one.
            GameObject column = Child(Panel("resultUI"), "Column" + i);
            for (int row = 0; row < 4; row++) Child(column, "Row" + row).AddComponent<Text>();
            column.SetActive(false);
        }
        Panel("resultUI").SetActive(false);
        Panel("Hold").SetActive(false);
        slider = Child(Panel("Hold"), "Slider").AddComponent<Slider>();
        NewText("Tip");
        new GameObject("Camera");
        GameObject choose = new GameObject("HandChoose"), example = new GameObject("ExampleHandChoose");
        foreach (string side in new[] { "l", "r" })
        {
            GameObject bones = Child(choose, side);
            foreach (string finger in new[] { "thumb", "index", "middle", "ring" })
                for (int n = 1; n <= 3; n++) Child(bones, finger + n + "_" + side + "1");
            for (int n = 2; n <= 4; n++) Child(bones, "pinky" + n + "_" + side + "1");
            bones.SetActive(false);
            Child(Child(example, side), "hand_" + side).AddComponent<Animator>();
            // Both example hands start hidden; the glove mode decides which one is shown.
            example.transform.GetChild(side == "l" ? 0 : 1).gameObject.SetActive(false);
        }
        hand = new GameObject("HandController");
        hand.AddComponent<PASassesstest>();
        timer = hand.AddComponent<assessTimeEdit>();
        timer.CompleteTime = slider;
        ani = hand.AddComponent<AssessAniControll>();
        ani.TipText = NewText("TipText");
    }

    GameObject Panel(string name)
    {
        for (int i = 0; ; i++)
            if (canvas.transform.GetChild(i).name == name) return canvas.transform.GetChild(i).gameObject;
    }

    string Live(int slot)
    {
        return Panel("result").transform.GetChild(slot).GetChild(0).GetComponent<Text>().text;
    }

    string Cell(int column, int row)
    {
        return Panel("resultUI").transform.GetChild(column).GetChild(row).GetComponent<Text>().text;
    }

    static string Tip()
    {
        return GameObject.Find("Tip").GetComponent<Text>().text;
    }

    void Feed(string reading, float seconds)
    {
        host.FingerArray = reading.Split(' ');
        RunSeconds(seconds);
    }

    [Fact]
    public void ThreeMovementsRiseAndHoldThenTheTableShowsScoresAndTimes()
    {
        Build();
        // A movement ends once its peak reading has been held 10 s, so the times are 12 (peak at 2
        // s, done at 12), 14 (starts at 12, peak at 16, done at 26) and 15 (starts at 26, peak at
        // 31, done at 41).
        Feed("30 40 60 60 50", 2);
        Assert.Equal("握拳", Tip());
        Assert.Equal("40", Live(1));
        Feed("60 120 135 135 120", 11);
        Assert.Equal("伸食指", Tip());
        Assert.Equal("请将您的食指尽力往里弯曲，如图所示", ani.TipText.text);
        Feed("20 60 30 30 30", 3);
        Feed("20 128 30 30 30", 11);
        Assert.Equal("伸拇指", Tip());
        Assert.Equal(23, GameObject.Find("hand_r").GetComponent<Animator>().GetInteger("HandGesture"));
        Feed("40 20 20 20 20", 4);
        Feed("90 20 20 20 20", 11);

        // After the third movement the table replaces the live panel, the timer is disabled and no
        // exception has been logged.
        Assert.True(Panel("resultUI").activeSelf);
        Assert.False(Panel("result").activeSelf);
        Assert.False(timer.enabled);
        Assert.Equal(new[] { "71分", "80分", "75分" }, Enumerable.Range(1, 3).Select(row => Cell(2, row)));
        Assert.Equal(new[] { "用时12秒", "用时14秒", "用时15秒" }, Enumerable.Range(1, 3).Select(row => Cell(3, row)));
        Assert.Empty(Engine.Logged);
    }

    [Fact]
    public void PictureControlShowsTipsAndPicturesThenTheResultsSentOnce()
    {
        Build();
        PictureControl pictures = hand.AddComponent<PictureControl>();
        pictures.finger = Enumerable.Range(0, 15).Select(i => new Sprite()).ToArray();
        pictures.Now = NewText("Picture").gameObject.AddComponent<Image>();
        pictures.tiptext = NewText("PictureTip");
        // SceneState 2 and then ActivityState 2 choose the tip and picture shown: finger[4] first,
        // finger[5] after.
        pictures.SceneState = 2;
        Feed("10 20 30 40 50", 2.5f);
        Assert.Equal("请将您的食指尽力往里弯曲，如图所示", pictures.tiptext.text);
        Assert.Same(pictures.finger[4], pictures.Now.sprite);
        pictures.ActivityState = 2;
        Feed("10 20 30 40 50", 1);
        Assert.Equal("请将您的大拇指和中指尽力对指，如图所示", pictures.tiptext.text);
        Assert.Same(pictures.finger[5], pictures.Now.sprite);

        // In ActivityState 3 the live values stop updating, the table columns are revealed in turn
        // with value i in column i + 1, and the host receives the five values once, 22.5 as
        // written and the ints as whole numbers.
        pictures.ActivityState = 3;
        pictures.resultAngel = new ArrayList { 11, 22.5f, 33, 44, 55 };
        Panel("resultUI").SetActive(true);
        Feed("90 90 90 90 90", 3.5f);
        Assert.Equal("90", Live(1));
        Assert.True(Panel("resultUI").transform.GetChild(2).gameObject.activeSelf);
        Assert.False(Panel("resultUI").transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal("22.5", Cell(2, 0));
        Feed("5 5 5 5 5", 6);
        Assert.Equal("90", Live(1));
        Assert.Equal("55", Cell(5, 0));
        Assert.Equal(new[] { "sendToAndroidEvaluateResult(11 22.5 33 44 55)" }, host.Calls);
    }

    [Theory]
    [InlineData(1, "90 40 180 0 45", 46)]
    [InlineData(2, "90 40 180 0 45", 25)]
    [InlineData(3, "150 40 180 0 45", 125)]
    public void EachMovementIsScoredFromItsLiveAnglesAgainstTheMaxima(int finished, string reading, float score)
    {
        Build();
        // One frame of the reading sets the live angles; SavaDate then stores a single score, as a
        // boxed float, for the movement given by NowGestureNum.
        Feed(reading, Frame);
        ani.NowGestureNum = finished;
        hand.SendMessage("SavaDate");
        Assert.Equal(new object[] { score }, ani.AllData.ToArray());
    }

    [Theory]
    [InlineData("1 0", 1, "index2_r1")]
    [InlineData("0 0", 0, "index2_l1")]
    public void TheGloveModeChoosesTheHandThatIsShownAndPosed(string mode, int shown, string bone)
    {
        // A first value of 1 picks the right hand (child 1) and 0 the left; the chosen side's
        // bones, example hand and animator are the ones that move.
        host.GloveMode = mode;
        Build();
        Feed("0 80 0 0 0", 1);
        GameObject choose = GameObject.Find("HandChoose");
        Assert.True(choose.transform.GetChild(shown).gameObject.activeSelf);
        Assert.False(choose.transform.GetChild(1 - shown).gameObject.activeSelf);
        Assert.True(GameObject.Find("ExampleHandChoose").transform.GetChild(shown).gameObject.activeSelf);
        Assert.Equal(36f, GameObject.Find(bone).transform.localEulerAngles.z, 3);
        Assert.Equal(1, GameObject.Find(bone == "index2_r1" ? "hand_r" : "hand_l").GetComponent<Animator>().GetInteger("HandGesture"));
    }

    [Fact]
    public void ANewPeakRestartsTheHoldAndEachMovementIsTimedFromItsOwnPeak()
    {
        Build();
        // The hold restarts on a higher peak: 40 from 10.5 s leaves the slider at 4 after 6 s, and
        // 80 from 16.5 s leaves 1 after 9 s and ends at 26.5 s, so movement 2 took 26.5 - 10.5 =
        // 16 s.
        Feed("100 30 30 30 30", 10.5f);
        Assert.Equal(1, ani.NowGestureNum);
        Feed("100 40 40 40 40", 6);
        Assert.Equal(4f, slider.value, 0);
        Feed("100 80 40 40 40", 9);
        Assert.Equal(1, ani.NowGestureNum);
        Assert.Equal(1f, slider.value, 0);
        Feed("100 80 40 40 40", 1.5f);
        Assert.Equal(2, ani.NowGestureNum);
        Assert.Equal(new object[] { 10f, 16f }, timer.AllTimeList.ToArray());
    }

    [Fact]
    public void WithoutTheHostTheFallbackAnglesAreShownAndScored()
    {
        // A second reset removes the host installed by the constructor, so the scripts log a
        // NullReferenceException and fall back to fixed angles, still advancing after 10.5 s and
        // scoring 20.
        Engine.Reset();
        Build();
        RunSeconds(10.5f);
        Assert.Equal("0 0 150 30 0", string.Join(" ", Enumerable.Range(0, 5).Select(Live)));
        Assert.Equal("伸食指", Tip());
        Assert.Equal(new object[] { 20f }, ani.AllData.ToArray());
        Assert.Contains(Engine.Logged, line => line.Contains("NullReferenceException"));
    }
}
