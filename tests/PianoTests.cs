/*
 * Drives the glove piano scene through a hand-built object tree. Build creates the objects the
 * piano components look up, attaches TipMoveChange, PianoHandCheck, GetPianoGrade and two
 * songchoose buttons, and wires the tip's references. It then runs one frame. Each test picks a
 * song by sending SongChoose to Song1 or Song2, feeds finger bend strings through host.FingerArray
 * and advances frames or seconds. It then checks key depth and colour, spawned voice clones, the
 * result panel under Canvas child 4 and the calls recorded on host. Build must run before Choose,
 * Key and Result, because they read the fields Build sets.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The glove piano ("Piano New Scene 1"): songchoose, TipMoveChange, PianoHandCheck, GetPianoGrade.</summary>
public class PianoTests : EngineTest
{
    TipMoveChange tip;
    PianoHandCheck hands;
    GameObject canvas, use, voice;

    /// <summary>
    /// Creates a named root with the given number of direct children, each named the root name plus
    /// its index; for example, Tree("Use", 14) gives Use0 to Use13. PianoTouchTests calls it
    /// through its own Tree wrapper.
    /// </summary>
    internal static GameObject Tree(string name, int children)
    {
        GameObject go = new GameObject(name);
        for (int i = 0; i < children; i++) Child(go, name + i);
        return go;
    }

    /// <summary>
    /// Calls finger with 1 to 5, so a lambda comparing i with a finger number uses 1-based fingers;
    /// for example, Glove(i =&gt; i == 2 ? "0" : "120") gives 120, 0, 120, 120, 120.
    /// </summary>
    static string[] Glove(System.Func<int, string> finger)
    {
        return Enumerable.Range(1, 5).Select(finger).ToArray();
    }

    void Build()
    {
        GameObject handAll = new GameObject("HandAll");
        // Each hand gets fifteen bones named bone plus _l or _r. The pinky starts at pinky2, which
        // the pose test mirrors with first = 2.
        foreach (string side in new[] { "_l", "_r" })
            foreach (string bone in "thumb1 thumb2 thumb3 index1 index2 index3 middle1 middle2 middle3 ring1 ring2 ring3 pinky2 pinky3 pinky4".Split(' '))
                Child(handAll, bone + side);
        hands = handAll.AddComponent<PianoHandCheck>();
        new GameObject("Path").AddComponent<CameraPathAnimator>();
        canvas = Tree("Canvas", 6);
        // Canvas child 4 is the result panel, and Result reaches its children r0 to r6 by index.
        // r5 holds the score Text. r2 and r3 start hidden; the tests expect r2 after a finished
        // song and r3 after a time-out or drop-out.
        Transform result = canvas.transform.GetChild(4);
        for (int i = 0; i < 7; i++) Child(result.gameObject, "r" + i);
        result.GetChild(5).gameObject.AddComponent<Text>();
        result.GetChild(6).gameObject.AddComponent<RawImage>();
        result.GetChild(2).gameObject.SetActive(false);
        result.GetChild(3).gameObject.SetActive(false);
        result.gameObject.SetActive(false);
        // The buttons are reached by name through UnitySendMessage, so Choose depends on the names
        // Song1 and Song2.
        Child(canvas.transform.GetChild(1).gameObject, "Song1").AddComponent<songchoose>();
        Child(canvas.transform.GetChild(1).gameObject, "Song2").AddComponent<songchoose>();
        Tree("main", 2);
        voice = new GameObject("voice");
        use = Tree("Use", 14);
        // Each of the fourteen keys gets a top child with a MeshRenderer. The tests treat children
        // note-1 and note+6 as the two keys of a note; for example, note 3 uses children 2 and 9.
        for (int i = 0; i < 14; i++) Child(use.transform.GetChild(i).gameObject, "top").AddComponent<MeshRenderer>();
        GameObject prefab = Tree("hand_leftandright_prefab", 2);
        for (int i = 0; i < 2; i++) Child(prefab.transform.GetChild(i).gameObject, "mesh").AddComponent<SkinnedMeshRenderer>();
        GameObject tipAll = Tree("TipAll", 1);
        tipAll.AddComponent<GetPianoGrade>();
        tip = tipAll.AddComponent<TipMoveChange>();
        tip.arrowLeft = new GameObject("arrowLeft");
        tip.arrowRight = new GameObject("arrowRight");
        tip.TipNumLeft = new GameObject("TipNumLeft");
        tip.TipNumLeft.AddComponent<SpriteRenderer>();
        tip.TipNumRight = new GameObject("TipNumRight");
        tip.TipNumRight.AddComponent<SpriteRenderer>();
        tip.grade = NewText("grade");
        tip.endTime = NewText("endTime");
        tip.EveryKeyEndTimeSlider = new GameObject("slider").AddComponent<Slider>();
        tip.puzi = new GameObject("puzi").AddComponent<SpriteRenderer>();
        tip.HandRight = new GameObject("HandRight");
        tip.HandLeft = new GameObject("HandLeft");
        tip.HandRightHand = Tree("HandRightHand", 5);
        tip.HandLeftHand = Tree("HandLeftHand", 5);
        tip.Use = use;
        tip.HandAll = handAll;
        // The frame runs only after every reference above is assigned, so the components'
        // first-frame code sees the complete tree.
        RunFrames(1);
    }

    void Choose(int song)
    {
        // After this, the tests expect tip.songNow to be the same array as tip.song1 or tip.song2.
        HostActivity.UnitySendMessage("Song" + song, "SongChoose", "");
    }

    /// <summary>
    /// The top child of a key: its local z is below 0 while pressed and 0 at rest.
    /// </summary>
    Transform Key(int child) { return use.transform.GetChild(child).GetChild(0); }

    GameObject Result(int child) { return canvas.transform.GetChild(4).GetChild(child).gameObject; }

    [Theory]
    [InlineData(1, true, "2800", "2900")]
    [InlineData(2, false, "2500", "2600")]
    public void ASongPlaysToTheEndByBendsOrByTheKeyTimer(int song, bool bends, string shown, string sent)
    {
        Build();
        Choose(song);
        // Song 1 is played by bending every finger on alternate frames. Song 2 leaves the glove
        // untouched, so only the per-key timer advances. The loop ends at the last note or after
        // 3000 frames.
        int[] notes = song == 1 ? tip.song1 : tip.song2;
        Assert.Same(notes, tip.songNow);
        for (int f = 0; tip.index < notes.Length && f < 3000; f++)
        {
            // Even frames read 120 and odd frames 0, so each bend is a new press; a held 120 plays
            // only once, as the held-bend test shows.
            if (bends) host.FingerArray = Glove(i => f % 2 == 0 ? "120" : "0");
            RunFrames(1);
        }
        // With bends the song must end inside 2 seconds. With the timer it must take 2 to 2.1
        // seconds per note, so a 10-note song ends between 20 and 21 seconds.
        Assert.InRange(Time.time, bends ? 0f : 2f * notes.Length, bends ? 2f : 2.1f * notes.Length);
        int last = notes[notes.Length - 1];
        Assert.True(Key(last - 1).localPosition.z < 0 && Key(last + 6).localPosition.z < 0);
        // The newest voice child is the clone for the last note; for example, pressVoice5(Clone)
        // when the last note is 5.
        Assert.Equal("pressVoice" + last + "(Clone)", voice.transform.GetChild(voice.transform.childCount - 1).name);
        RunSeconds(1);
        Assert.True(canvas.transform.GetChild(4).gameObject.activeSelf && Result(2).activeSelf);
        // The sent grade is 100 above the shown one in both cases: 2800 and 2900 for song 1, 2500
        // and 2600 for song 2. The breath call with 0 follows the grade.
        Assert.Equal(shown, Result(5).GetComponent<Text>().text);
        Assert.Equal(new[] { "sendToAndroidGameResult(" + sent + ")", "sendToAndroidBreath(0)" }, host.Calls);
        Assert.DoesNotContain(Engine.Logged, line => line.StartsWith("IndexOutOfRange"));
    }

    /// <summary>
    /// In the first row, the four fingers clamp into 60 to 130: 45 and 0 become 60, 100 stays and
    /// 200 becomes 130, while the thumb's -200 becomes 100.
    /// </summary>
    [Theory]
    [InlineData("-200 45 100 200 0", 100f, 60f, 100f, 130f, 60f)]
    [InlineData(null, 50f, 60f, 60f, 60f, 60f)]
    public void BothHandsArePosedFromTheClampedGloveOrTheFallback(string readings, float a1, float a2, float a3, float a4, float a5)
    {
        // With null, the engine is reset instead of given readings, and the expected angles are 50
        // for the thumb and 60 for each other finger.
        if (readings == null) Engine.Reset();
        else host.FingerArray = readings.Split(' ');
        Build();
        RunSeconds(1);
        Assert.Equal(new[] { a1, a2, a3, a4, a5 }, new[] { hands.angle1, hands.angle2, hands.angle3, hands.angle4, hands.angle5 });
        string[] fingers = { "index", "middle", "ring", "pinky" };
        float[] angles = { a2, a3, a4, a5 };
        foreach (string side in new[] { "_l", "_r" })
        {
            // Both hands get the same pose. The thumb's z is 257.026 minus 1.9 times its angle, so
            // angle 100 gives 67.026. Each other finger's two checked bones get 0.5 and 0.4 of its
            // angle.
            Assert.Equal(257.026f - 1.9f * a1, GameObject.Find("thumb1" + side).transform.localEulerAngles.z, 2);
            for (int i = 0; i < 4; i++)
            {
                // The pinky's checked bones are pinky2 and pinky3, because it has no pinky1.
                int first = i == 3 ? 2 : 1;
                Assert.Equal(0.5f * angles[i], GameObject.Find(fingers[i] + first + side).transform.localEulerAngles.z, 2);
                Assert.Equal(0.4f * angles[i], GameObject.Find(fingers[i] + (first + 1) + side).transform.localEulerAngles.z, 2);
            }
        }
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(2, 2)]
    [InlineData(3, 1)]
    [InlineData(5, 3)]
    [InlineData(7, 5)]
    public void OnlyTheNotesFingerPlaysItAndPressesItsKeys(int note, int finger)
    {
        Build();
        // next wraps 7 to 1, so the second note always differs from the first and its key must
        // stay at rest.
        int next = note % 7 + 1;
        tip.song1 = new[] { note, next };
        Choose(1);
        // Bending every other finger while the note's finger stays flat must not advance index.
        // The note's two keys must already be lit with green 0.68.
        host.FingerArray = Glove(i => i == finger ? "0" : "120");
        RunFrames(2);
        Assert.Equal(0, tip.index);
        Assert.Equal(0.68f, use.transform.GetChild(note - 1).GetChild(0).GetComponent<MeshRenderer>().material.color.g);
        Assert.Equal(0.68f, use.transform.GetChild(note + 6).GetChild(0).GetComponent<MeshRenderer>().material.color.g);
        // Bending only the note's finger plays it. In the data, notes 1 and 2 use fingers 1 and 2,
        // and notes 3, 5 and 7 use fingers 1, 3 and 5.
        host.FingerArray = Glove(i => i == finger ? "120" : "0");
        RunFrames(1);
        Assert.Equal(1, tip.index);
        Assert.Equal("pressVoice" + note + "(Clone)", voice.transform.GetChild(0).name);
        Assert.True(Key(note - 1).localPosition.z < 0 && Key(note + 6).localPosition.z < 0);
        Assert.Equal(0f, Key(next - 1).localPosition.z);
        // After 0.4 seconds the pressed key is back at 0.
        RunSeconds(0.4f);
        Assert.Equal(0f, Key(note - 1).localPosition.z);
    }

    [Theory]
    [InlineData("75", 1)]
    [InlineData("65", 2)]
    public void AHeldBendPlaysOnceUntilTheFingerDropsUnder70(string release, int played)
    {
        Build();
        Choose(1);
        host.FingerArray = Glove(i => "120");
        RunFrames(4);
        Assert.Equal(1, tip.index);
        // After four held frames only the first note has played. A reading of 75 still counts as
        // held, so the next 120 plays nothing; 65 counts as a release, and the next bend plays the
        // second note.
        host.FingerArray = Glove(i => release);
        RunFrames(1);
        host.FingerArray = Glove(i => "120");
        RunFrames(1);
        Assert.Equal(played, tip.index);
    }

    [Fact]
    public void TheTimeOutShowsTheResultAndSendsTheGradeOnce()
    {
        Build();
        Choose(1);
        // countDown is a private instance field, so reflection sets it to 3 seconds to bring the
        // time-out inside the test.
        typeof(TipMoveChange).GetField("countDown", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tip, 3f);
        RunSeconds(3.1f);
        Assert.Equal(1, tip.index);
        Assert.True(Result(3).activeSelf);
        Assert.False(Result(2).activeSelf);
        Assert.Equal("200", Result(5).GetComponent<Text>().text);
        // Three more seconds must neither advance the song nor send the grade again, so the host
        // sees the pair once.
        RunSeconds(3);
        Assert.Equal(1, tip.index);
        Assert.Equal(new[] { "sendToAndroidGameResult(200)", "sendToAndroidBreath(0)" }, host.Calls);
    }

    [Fact]
    public void PauseGradeRequestDropOutAndBackReachTheHost()
    {
        Build();
        Choose(2);
        // Bend, release and bend again play the first two notes of song 2.
        foreach (string bend in new[] { "120", "0", "120" })
        {
            host.FingerArray = Glove(i => bend);
            RunFrames(1);
        }
        // The first PressStopUpToDown pauses the game: three seconds later index and the countdown
        // text are unchanged. The second press restores a timeScale of 1.
        HostActivity.UnitySendMessage("TipAll", "PressStopUpToDown", "");
        string clock = tip.endTime.text;
        RunSeconds(3);
        Assert.Equal(2, tip.index);
        Assert.Equal(clock, tip.endTime.text);
        HostActivity.UnitySendMessage("TipAll", "PressStopUpToDown", "");
        Assert.Equal(1f, Time.timeScale);
        // A drop-out shows r3 with 300 and sends only the grade, without the breath call that
        // follows a finished song.
        HostActivity.UnitySendMessage("TipAll", "RequestPianoGrade", "");
        HostActivity.UnitySendMessage("TipAll", "DropOut", "");
        RunFrames(1);
        Assert.True(Result(3).activeSelf);
        Assert.Equal("300", Result(5).GetComponent<Text>().text);
        Assert.Equal(new[] { "sendToAndroidGameResult(300)" }, host.Calls);
        // back sends the grade once more and then makePauseUnity.
        HostActivity.UnitySendMessage("TipAll", "back", "");
        Assert.Equal(new[] { "sendToAndroidGameResult(300)", "sendToAndroidGameResult(300)", "makePauseUnity()" }, host.Calls);
    }
}
