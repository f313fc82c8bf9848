/*
 * Tests the touch pianos. BuildTouch lays out a ten-key Use row, gives keys 5 to 9 a
 * PianoColliderCheck, attaches TipMove1 to TipAll, wires its references and chooses song 1. Touch
 * imitates a finger collider tagged finger1 to finger5 entering that finger's key. The tests check
 * index, key depth, voice clones, the wrong-note effect and the host calls. The last test builds
 * the single-keyboard TipMove on its own tree.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The touch pianos: TipMove1 with PianoColliderCheck on the keys, and the single keyboard TipMove.</summary>
public class PianoTouchTests : EngineTest
{
    /// <summary>
    /// Shares the tree builder with PianoTests, so both suites name children the same way.
    /// </summary>
    static GameObject Tree(string name, int children) { return PianoTests.Tree(name, children); }

    TipMove1 tip;
    GameObject canvas, use, voice;

    void BuildTouch()
    {
        new GameObject("Path").AddComponent<CameraPathAnimator>();
        canvas = Tree("Canvas", 5);
        GameObject result = canvas.transform.GetChild(4).gameObject;
        // The result children r0 to r6 start active except r2, which the tests expect to see shown
        // after a finished song. r5 carries the score text.
        for (int i = 0; i < 7; i++) Child(result, "r" + i).SetActive(i != 2);
        result.transform.GetChild(5).gameObject.AddComponent<Text>();
        result.SetActive(false);
        Tree("main", 2);
        voice = new GameObject("voice");
        GameObject tipAll = Tree("TipAll", 1);
        tip = tipAll.AddComponent<TipMove1>();
        use = Tree("Use", 10);
        for (int i = 0; i < 10; i++)
        {
            Child(use.transform.GetChild(i).gameObject, "top").AddComponent<MeshRenderer>();
            // Only keys 5 to 9 get a checker, one per finger, each given Use. In the first test,
            // touching key 8 presses both keys 3 and 8.
            if (i >= 5) use.transform.GetChild(i).gameObject.AddComponent<PianoColliderCheck>().Use = use;
        }
        tip.arrowLeft = new GameObject("arrowLeft");
        tip.arrowRight = new GameObject("arrowRight");
        tip.TipNumLeft = new GameObject("TipNumLeft");
        tip.TipNumLeft.AddComponent<SpriteRenderer>();
        tip.TipNumRight = new GameObject("TipNumRight");
        tip.TipNumRight.AddComponent<SpriteRenderer>();
        tip.grade = NewText("grade");
        tip.endTime = NewText("endTime");
        tip.puzi = new GameObject("puzi").AddComponent<SpriteRenderer>();
        tip.Use = use;
        RunFrames(1);
        // The song is chosen by a direct ChooseSong call after a start-up frame, and one more
        // frame runs before any touch.
        tip.ChooseSong(1);
        RunFrames(1);
    }

    // A finger's collider touches that finger's key in the row of keys 5-9.
    void Touch(int finger)
    {
        // The finger number is carried only by the tag; for example, finger4 touches child 8. The
        // collider arrives by SendMessage, not through physics.
        GameObject tipOfFinger = new GameObject("tip") { tag = "finger" + finger };
        use.transform.GetChild(finger + 4).gameObject.SendMessage("OnTriggerEnter", tipOfFinger.AddComponent<Collider>());
        RunFrames(1);
    }

    float Depth(int key) { return use.transform.GetChild(key).GetChild(0).localPosition.z; }

    [Fact]
    public void ASongPlaysToTheEndByTheRightFingersTouches()
    {
        BuildTouch();
        Touch(4);
        Assert.Equal(1, tip.index);
        Assert.Equal("pressVoice4(Clone)", voice.transform.GetChild(0).name);
        Assert.True(Depth(3) < 0 && Depth(8) < 0);
        // The first hit sends a feedback call whose fourth of five values is 175, for finger 4.
        Assert.Equal("ToLowerTouchFeedBack(0 0 0 175 0)", host.Calls[0]);
        // Notes 6 and 7 are shown on fingers 4 and 3.
        foreach (int note in tip.song1.Skip(1)) Touch(note > 5 ? 10 - note : note);
        RunSeconds(1);
        Assert.Equal(0f, Depth(3));
        Assert.True(Result(2).activeInHierarchy);
        Assert.Equal("2800", Result(5).GetComponent<Text>().text);
        // Each note sends one feedback call, and the only other call is the grade 2800.
        Assert.Equal(tip.song1.Length, host.Calls.Count(c => c.StartsWith("ToLowerTouchFeedBack")));
        Assert.Equal("sendToAndroidGameResult(2800)", host.Calls.Single(c => !c.StartsWith("ToLowerTouchFeedBack")));
    }

    GameObject Result(int child) { return canvas.transform.GetChild(4).GetChild(child).gameObject; }

    [Fact]
    public void AWrongFingersTouchPlaysWrongAndDoesNotAdvance()
    {
        BuildTouch();
        // The first note is played by finger 4, so finger 2 is wrong. index stays 0, a Wrong clone
        // appears, no voice clone is made and host gets no call. The clone is gone after 1.1
        // seconds.
        Touch(2);
        Assert.Equal(0, tip.index);
        Assert.NotNull(GameObject.Find("Wrong(Clone)"));
        Assert.Equal(0, voice.transform.childCount);
        Assert.Empty(host.Calls);
        RunSeconds(1.1f);
        Assert.Null(GameObject.Find("Wrong(Clone)"));
    }

    [Fact]
    public void TheSingleKeyboardBlinksMovesTheArrowAndSendsTheTimeOutGradeOnce()
    {
        // TipMove runs on a five-key piano. Child 3 is active just after the song is chosen and
        // hidden 0.6 seconds later.
        GameObject piano = Tree("piano", 5);
        TipMove single = piano.AddComponent<TipMove>();
        single.arrow = new GameObject("arrow");
        single.grade = NewText("grade");
        single.endTime = NewText("endTime");
        canvas = Tree("Canvas", 5);
        GameObject result = canvas.transform.GetChild(4).gameObject;
        Child(result, "r0");
        Text failed = Child(result, "r1").AddComponent<Text>();
        result.SetActive(false);
        Tree("main", 2);
        RunFrames(1);
        single.ChooseSong(1);
        RunFrames(1);
        Transform key = piano.transform.GetChild(3);
        Assert.True(key.gameObject.activeSelf);
        // The arrow's x follows index: 6.37 at index 0 and 6.52 once index is set to 7.
        Assert.Equal(6.37f, single.arrow.transform.position.x, 3);
        RunSeconds(0.6f);
        Assert.False(key.gameObject.activeSelf);
        single.index = 7;
        RunFrames(1);
        Assert.Equal(6.52f, single.arrow.transform.position.x, 3);
        // Thirty seconds later the time-out has ended the game: grade 700, countdown 0, the text
        // set in r1, the panel shown and a single grade call.
        RunSeconds(30);
        Assert.Equal("Grade:700", single.grade.text);
        Assert.Equal("倒计时:0", single.endTime.text);
        Assert.True(result.activeSelf);
        Assert.Equal("你失败了", failed.text);
        Assert.Equal(new[] { "sendToAndroidGameResult(700)" }, host.Calls);
    }
}
