/*
 * Tests two hand games driven by the host's finger readings. MoleTests builds fifteen moles under
 * MoleAll with a ChooseMouse picker and a hammer, feeds one reading per frame and sends the moles'
 * animation-event methods by SendMessage. GrabTests builds the right-hand bones, the hand, UI
 * texts and a cup registered with Resources, then follows fisttestmove's grab cycle through its
 * chat cues, hand positions and scores.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoleTests : EngineTest
{
    ChooseMouse moles;
    Mole_Manager manager;
    GameObject hammer;

    void Build()
    {
        manager = new GameObject("GameManager").AddComponent<Mole_Manager>();
        GameObject all = new GameObject("MoleAll");
        for (int i = 0; i < 15; i++)
        {
            GameObject mole = Child(all, "Mole" + i);
            mole.AddComponent<Animator>();
            mole.AddComponent<AudioSource>();
            mole.AddComponent<Mole_Touch>().audios = new[] { new AudioClip() };
        }
        hammer = new GameObject("Chuizi");
        hammer.AddComponent<Animator>();
        hammer.AddComponent<SpriteRenderer>();
        hammer.AddComponent<WaitChuiZi>();
        moles = all.AddComponent<ChooseMouse>();
        moles.Chuizi = hammer;
        // Six clips, and the hit sound must be one of indexes 2 to 5, since the range 2..6
        // excludes its end.
        moles.audios = new AudioClip[6];
        for (int i = 0; i < 6; i++) moles.audios[i] = new AudioClip();
        moles.DataTip = NewText("DataTip");
        moles.ErrorTip = NewText("ErrorTip");
    }

    // One frame with fingers 1-4 all at the given angle, so their mean is that angle.
    void FrameAt(string angle)
    {
        host.FingerArray = new[] { "0", angle, angle, angle, angle };
        RunFrames(1);
    }

    /// <summary>
    /// ChooseMouse is expected to parent the hammer under the chosen mole, so the hammer's parent
    /// tells which mole was picked.
    /// </summary>
    GameObject Chosen() { return hammer.transform.parent.gameObject; }

    [Theory]
    [InlineData(1, "Mole3", 1)]
    [InlineData(2, "Mole10", -1)]
    public void AnArmedHandClosingHitsTheOpenMoleAndCountsIt(int seed, string mole, int count)
    {
        Build();
        // The seed fixes the pick: seed 1 gives Mole3 and seed 2 gives Mole10, each with its own
        // expected CatchCount.
        Random.InitState(seed);
        FrameAt("100");
        GameObject chosen = Chosen();
        Assert.Equal(mole, chosen.name);
        Assert.True(chosen.GetComponent<Animator>().GetBool("Open"));
        Assert.Equal("100", moles.DataTip.text);
        Assert.Equal("good", moles.ErrorTip.text);
        // Order of events: Open must set the manager's Play flag, then CanMoveChuiZi is sent, the
        // hand reads 100 then 120, Close is sent, and one more frame at 120 makes the hit.
        chosen.SendMessage("Open");
        Assert.True(manager.Play);
        chosen.SendMessage("CanMoveChuiZi");
        FrameAt("100");
        FrameAt("120");
        chosen.SendMessage("Close");
        FrameAt("120");
        Assert.True(hammer.GetComponent<Animator>().GetBool("Hit"));
        Assert.True(chosen.GetComponent<Animator>().GetBool("Touch"));
        AudioSource sound = chosen.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        Assert.Contains(sound.clip, moles.audios[2..6]);
        Assert.Equal(count, manager.CatchCount);

        // OnHandUp hides the hammer; after Choose, within 0.2 seconds another mole is chosen, the
        // hammer shows again and canmove is false.
        hammer.SendMessage("OnHandUp");
        Assert.False(hammer.GetComponent<SpriteRenderer>().enabled);
        chosen.SendMessage("Choose");
        RunSeconds(0.2f);
        Assert.NotSame(chosen, Chosen());
        Assert.True(hammer.GetComponent<SpriteRenderer>().enabled);
        Assert.False(moles.canmove);
    }

    [Theory]
    [InlineData(true, "100 120", 1)]
    [InlineData(true, "100 110", 0)]
    [InlineData(true, "110 120", 0)]
    [InlineData(false, "100 120", 0)]
    public void AfterAMoleEventOnlyAnOpenThenClosedHandHits(bool canMove, string angles, int hits)
    {
        Build();
        FrameAt("100");
        Chosen().SendMessage("CanMoveChuiZi");
        // canmove is overwritten after CanMoveChuiZi, so the false case shows that with canmove
        // false no reading counts.
        moles.canmove = canMove;
        // From the cases, 100 then 120 hits while 100 then 110 and 110 then 120 do not, so the
        // open limit lies between 100 and 110 and the closed limit between 110 and 120.
        foreach (string angle in angles.Split(' ')) FrameAt(angle);
        Assert.Equal(hits, manager.CatchCount);
    }

    [Theory]
    [InlineData(false, "java.lang.ClassNotFoundException: com.unity3d.player.UnityPlayer")]
    [InlineData(true, "Index was outside the bounds of the array.")]
    public void AFailingReadingShowsItsMessage(bool withHost, string message)
    {
        // With Engine.Reset() first and no host, the reading fails with the expected class-lookup
        // message.
        if (!withHost) Engine.Reset();
        Build();
        // Three entries hold fingers 0 to 2 only, so reading fingers 3 and 4 runs past the array;
        // either failure must put its exception message on ErrorTip and count nothing.
        host.FingerArray = new[] { "0", "120", "120" };
        RunFrames(1);
        Assert.Equal(message, moles.ErrorTip.text);
        Assert.Equal(0, manager.CatchCount);
    }
}

public class GrabTests : EngineTest
{
    fisttestmove grab;
    GameObject hand, cup;

    void Build()
    {
        // Creates the fifteen right-hand bones by name; pinky joints are numbered 2 to 4 while the
        // other fingers use 1 to 3.
        foreach (string finger in new[] { "thumb", "index", "middle", "ring", "pinky" })
            for (int joint = 1; joint <= 3; joint++)
                new GameObject(finger + (finger == "pinky" ? joint + 1 : joint) + "_r");
        hand = new GameObject("hand_right_prefab");
        hand.transform.position = new Vector3(7f, 1f, 2f);
        NewText("timeText");
        NewText("grade");
        GameObject panel = Child(new GameObject("chat"), "panel");
        Child(panel, "chatText").AddComponent<Text>();
        panel.SetActive(false);
        cup = new GameObject("cup");
        cup.tag = "thing";
        cup.AddComponent<Rigidbody>();
        cup.AddComponent<ColliderCheck>();
        // Registered under grab/cup; after two cups are destroyed, exactly one thing-tagged object
        // must still exist.
        Resources.Register("grab/cup", cup);
        grab = new GameObject("HandControll").AddComponent<fisttestmove>();
        grab.things = new[] { cup };
        grab.robot = new GameObject("robot");
        grab.robot.AddComponent<Animator>();
    }

    static Collider Touch(string name, string tag = "finger")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        return go.AddComponent<Collider>();
    }

    static string Shown(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    static void AssertAt(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, actual.ToString());
    }

    void RunUntilSaid(string chat)
    {
        // Caps the wait at 300 frames, so a cue that never appears fails the next assertion
        // instead of hanging the test.
        for (int i = 0; i < 300 && Shown("chatText") != chat; i++) RunFrames(1);
    }

    [Fact]
    public void TwoGrabsTakeEachThingToTheTargetDropItAndBringTheHandBack()
    {
        const string Fist = "现在，请将您的手尝试着握拳。", Open = "对了，就是这样。现在您尝试着慢慢伸展你的手。", Caught = "耶！你抓到了！恭喜你获得了100分。";
        Build();
        RunSeconds(2.1f);
        Assert.Equal("剩余时间：57", Shown("timeText"));
        Assert.Equal(Fist, Shown("chatText"));
        Assert.Equal(1, grab.robotAnimator.GetInteger("State"));
        float bend = GameObject.Find("index3_r").transform.localEulerAngles.z;
        Assert.True(bend > 0f);
        Assert.Equal(2f * bend, GameObject.Find("index2_r").transform.localEulerAngles.z, 3);

        for (int round = 0; round < 2; round++)
        {
            GameObject thing = GameObject.FindGameObjectsWithTag("thing").Single();
            // Index and thumb contacts together make the grab: on the next frame the thing is
            // parented to the hand, made kinematic, and isCanPick is set.
            thing.SendMessage("OnTriggerEnter", Touch("index3_r"));
            thing.SendMessage("OnTriggerEnter", Touch("thumb3_r"));
            RunFrames(1);
            Assert.Same(hand.transform, thing.transform.parent);
            Assert.True(thing.GetComponent<Rigidbody>().isKinematic);
            Assert.True(grab.isCanPick);
            RunSeconds(1.6f);
            Assert.Equal(Open, Shown("chatText"));
            Assert.Same(hand.transform, thing.transform.parent);
            RunUntilSaid(Caught);
            // By the catch cue the hand must be within 0.2 of (5.8, 1.28, 2.72), with the thing
            // unparented and its Rigidbody no longer kinematic.
            Assert.True(Vector3.Distance(new Vector3(5.8f, 1.28f, 2.72f), hand.transform.position) < 0.2f);
            Assert.Null(thing.transform.parent);
            Assert.False(thing.GetComponent<Rigidbody>().isKinematic);
            // A Trash Can trigger destroys the thing, and by the next fist cue the hand is back at
            // its start of (7, 1, 2).
            thing.SendMessage("OnTriggerEnter", Touch("Trash Can", "Untagged"));
            RunUntilSaid(Fist);
            // Unity's overloaded == reports a destroyed object as null, which Assert.Null,
            // comparing plain references, would not see.
            Assert.True(thing == null);
            AssertAt(new Vector3(7f, 1f, 2f), hand.transform.position);
        }
        Assert.Single(GameObject.FindGameObjectsWithTag("thing"));

        HostActivity.UnitySendMessage("HandControll", "AddGrade", "");
        HostActivity.UnitySendMessage("HandControll", "AddGrade", "");
        Assert.Equal("您的得分:200", Shown("grade"));
    }

    [Theory]
    [InlineData(false, 1, false, false)]
    [InlineData(false, 2, false, true)]
    [InlineData(false, 2, true, false)]
    [InlineData(true, 2, false, false)]
    [InlineData(true, 3, false, true)]
    [InlineData(true, 3, true, false)]
    public void EnoughFingerContactsAtOnceAllowThePick(bool second, int contacts, bool eachLeaves, bool picked)
    {
        Build();
        GameObject thing = new GameObject("thing");
        thing.AddComponent<Rigidbody>();
        // Per the cases, ColliderCheck needs two simultaneous finger contacts and ColliderCheck1
        // three; the Untagged wrist never counts, and contacts that exit before the next one
        // enters do not add up.
        if (second) thing.AddComponent<ColliderCheck1>();
        else thing.AddComponent<ColliderCheck>();
        RunFrames(1);
        thing.SendMessage("OnTriggerEnter", Touch("wrist", "Untagged"));
        for (int i = 0; i < contacts; i++)
        {
            Collider finger = Touch("finger" + i);
            thing.SendMessage("OnTriggerEnter", finger);
            if (eachLeaves) thing.SendMessage("OnTriggerExit", finger);
        }
        RunFrames(1);
        Assert.Equal(picked, grab.isCanPick);
    }

    [Theory]
    [InlineData("Trash Can", true)]
    [InlineData("Table", false)]
    public void OnlyTheTrashCanRemovesTheThing(string other, bool removed)
    {
        Build();
        GameObject thing = Object.Instantiate(cup);
        RunFrames(1);
        thing.SendMessage("OnTriggerEnter", Touch(other, "Untagged"));
        RunFrames(1);
        Assert.Equal(removed, thing == null);
    }

    [Fact]
    public void TheCountdownStopsTheCycleAtZero()
    {
        Build();
        // Past the 60-second countdown the finger bend freezes, the timer stays at 0 and no
        // further cup is spawned.
        RunSeconds(60.5f);
        float bend = GameObject.Find("index3_r").transform.localEulerAngles.z;
        RunSeconds(3f);
        Assert.Equal("剩余时间：0", Shown("timeText"));
        Assert.Equal(bend, GameObject.Find("index3_r").transform.localEulerAngles.z);
        Assert.Single(GameObject.FindGameObjectsWithTag("thing"));
    }
}
