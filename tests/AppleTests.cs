/*
 * Plays the apple-catching round end to end: AppleScene.Build sets up the scene,
 * HostActivity.UnitySendMessage delivers the host's buttons, and Hand feeds finger readings
 * through host.FingerArray. Frames are stepped while the asked gesture in Tip, the score texts and
 * host.Calls are checked. Random.InitState fixes the first gesture, and Endtime is set or read
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AppleTests : EngineTest
{
    /// <summary>
    /// Grip is held while a gesture is asked; the first test shows it meets both the thumb-to-index
    /// and the fist request. OpenHand is the prompt shown while the game waits for the hand to
    /// open.
    /// </summary>
    const string Grip = "70 120 110 115 100", OpenHand = "请先将您的手掌伸平";
    CatchAppleControll apple;
    CatchUIClick ui;

    // The host's scene setup, then Start pressed on the start screen.
    void Play()
    {
        AppleScene.Build();
        apple = GameObject.Find("WindAndContro").GetComponent<CatchAppleControll>();
        ui = apple.GetComponent<CatchUIClick>();
        RunFrames(1);
        HostActivity.UnitySendMessage("WindAndContro", "StartButton", "");
    }

    void Hand(string angles) { host.FingerArray = angles.Split(' '); }

    void RunUntilAsked()
    {
        // Runs at most 300 frames; if nothing is asked it returns quietly and the asserts after it
        // fail.
        for (int i = 0; i < 300 && apple.Tip.text == ""; i++) RunFrames(1);
    }

    static bool Shown(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void ARoundCatchesAskedGesturesUntilTimeOutAndBackSendsTheGrade()
    {
        Play();
        RunFrames(2);
        Assert.Equal("00:09", ui.EndtimeText.text);
        Assert.True(Shown("PlayPanel") && !Shown("StartPanel"));
        List<string> asked = new List<string>();
        // Runs up to 400 frames, recording each new tip in order; an all-zero reading between asks
        // opens the hand so the next apple can come.
        for (int i = 0; i < 400 && !Shown("ResultPanel"); i++)
        {
            if (apple.Tip.text != "" && !asked.Contains(apple.Tip.text)) asked.Add(apple.Tip.text);
            Hand(apple.Tip.text != "" ? Grip : "0 0 0 0 0");
            RunFrames(1);
        }
        Assert.Equal(new[] { "对食指", "握拳" }, asked);
        // Across these tests one, two and three apples grade 200, 300 and 400.
        Assert.Equal("300", ui.EndGradeText.text);
        Assert.Equal("2", ui.EndApplenum.text);
        // Once the result shows, a grip, the W key and three more seconds change neither the grade
        // nor Endtime.
        float left = apple.Endtime;
        Hand(Grip);
        Input.PressKey(KeyCode.W);
        RunSeconds(3);
        Assert.Equal("300", ui.EndGradeText.text);
        Assert.Equal(left, apple.Endtime);
        HostActivity.UnitySendMessage("WindAndContro", "Back", "");
        Assert.Equal(new[] { "sendToAndroidGameResult(300)", "makePauseUnity()" }, host.Calls);
    }

    // Seeds 14, 1, 9, 2, 4 make the first asked gesture fist, thumb to index, middle, ring, pinky.
    [Theory]
    [InlineData(14, "握拳", "0 100 100 100 99", "0 100 100 100 100")]
    [InlineData(1, "对食指", "60 120 0 0 0", "61 71 0 0 0")]
    [InlineData(9, "对中指", "61 0 70 0 0", "61 0 71 0 0")]
    [InlineData(2, "对无名指", "60 0 0 120 0", "61 0 0 71 0")]
    [InlineData(4, "对小拇指", "61 0 0 0 70", "61 0 0 0 71")]
    public void EachAskedGestureNeedsItsThreshold(int seed, string tip, string under, string meets)
    {
        Random.InitState(seed);
        Play();
        RunUntilAsked();
        Assert.Equal(tip, apple.Tip.text);
        // The under rows sit just short of the meeting ones, such as a pinky of 99 against 100 or
        // a middle finger of 70 against 71; three frames of them catch nothing and show the
        // TipOther prompt.
        Hand(under);
        RunFrames(3);
        Assert.Equal(0, apple.CatchAppleNum);
        Assert.Equal("请完成指定动作", apple.TipOther.text);
        Hand(meets);
        RunFrames(2);
        Assert.Equal(1, apple.CatchAppleNum);
        Assert.Equal("200", ui.GradeText.text);
    }

    // After a catch the apple flies to the basket on the other side; fingers 2-4 must all be under 50 before the next apple.
    [Theory]
    [InlineData("0 50 0 0 0", false)]
    [InlineData("0 0 0 50 0", false)]
    [InlineData("0 49 49 49 120", true)]
    public void TheNextAppleWaitsForAnOpenHand(string angles, bool next)
    {
        Play();
        RunUntilAsked();
        Assert.InRange(apple.Girl.transform.position.x, 293.9f, 294.1f);
        Hand(Grip);
        RunSeconds(5);
        // Five seconds of grip let the caught apple land at (288, 2.3, 277) as the first child of
        // AppleAll.
        Assert.InRange(Vector3.Distance(new Vector3(288f, 2.3f, 277f), GameObject.Find("AppleAll").transform.GetChild(0).position), 0f, 0.1f);
        Assert.Equal(OpenHand, apple.TipOther.text);
        Hand(angles);
        RunFrames(2);
        // The last row shows the pinky is not checked: 120 there still lets Action become 1 and
        // the shining marker move from 288 to 306.
        Assert.Equal(next ? 1 : 0, apple.Girl.GetComponent<Animator>().GetInteger("Action"));
        Assert.Equal(next ? 306f : 288f, GameObject.Find("shining").transform.position.x, 0);
    }

    [Fact]
    public void TheLastAppleEndsTheRoundBeforeTheTimeAndTheHostCanAskTheGrade()
    {
        Play();
        // Endtime is raised to 60 so three catches fit; pressing W catches the asked apple with no
        // reading set.
        apple.Endtime = 60f;
        for (int i = 0; i < 3; i++)
        {
            RunUntilAsked();
            Input.PressKey(KeyCode.W);
            RunFrames(2);
        }
        Assert.True(Shown("ResultPanel") && !Shown("PlayPanel"));
        // More than 40 seconds are left, so the third apple, not the clock, ended the round.
        Assert.True(apple.Endtime > 40f);
        Assert.Equal("400", ui.EndGradeText.text);
        Assert.Equal("3", ui.EndApplenum.text);
        Hand("0 0 0 0 0");
        RunSeconds(6);
        Assert.DoesNotContain(Engine.Logged, line => line.Contains("Exception"));
        HostActivity.UnitySendMessage("WindAndContro", "RequestAppleGrade", "");
        // Unlike Back, this request sends the grade without pausing.
        Assert.Equal(new[] { "sendToAndroidGameResult(400)" }, host.Calls);
    }

    [Theory]
    [InlineData(1, 0f)]
    [InlineData(2, 1f)]
    public void PressStopUpToDownTogglesThePause(int presses, float scale)
    {
        Play();
        RunFrames(2);
        float left = apple.Endtime;
        // One press pauses (timeScale 0) and a second resumes; Endtime falls by 30 × Frame ×
        // scale, so it is unchanged after one press and down 30 frames of time after two.
        for (int i = 0; i < presses; i++) HostActivity.UnitySendMessage("WindAndContro", "PressStopUpToDown", "");
        RunFrames(30);
        Assert.Equal(scale, Time.timeScale);
        Assert.Equal(left - 30 * Frame * scale, apple.Endtime, 3);
    }

    [Fact]
    public void WithoutTheHostTheReadingsFallBackToZeroAndNoGestureIsMet()
    {
        // After Engine.Reset the readings fail with a logged ClassNotFoundException and fall back
        // to zeros, so the first asked gesture stays uncaught.
        Engine.Reset();
        Play();
        RunUntilAsked();
        RunFrames(5);
        Assert.Equal("对食指", apple.Tip.text);
        Assert.Equal(0, apple.CatchAppleNum);
        Assert.Contains(Engine.Logged, l => l.Contains("ClassNotFoundException"));
    }
}
