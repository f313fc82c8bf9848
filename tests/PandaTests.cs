/*
 * Plays the HungryPanda scene with the host's hand readings. The constructor builds the canvas
 * screens, the camera's PandaClick, makeFood and GetPandaGrade scripts, the panda role and a
 * registered bamboo prefab, then runs one frame at a neutral reading. Tests press buttons through
 * host messages to Main Camera and check the panda's movement, bamboo timing, scoring and the
 * grade sent back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PandaTests : EngineTest
{
    GameObject canvas;
    PandaClick panda;
    Transform role;

    // The scene "HungryPanda" as the scripts look it up: canvas screens by index, "Main Camera" with the game scripts,
    // the panda "role", and the bamboo prefab registered as the host's asset.
    public PandaTests()
    {
        canvas = new GameObject("Canvas");
        // Order matters, because screens are reached by index: 1 EnterPanel, 2 LevelPanel, 3
        // ResultPanel, 4 PlayPanel.
        foreach (string screen in new[] { "Back", "EnterPanel", "LevelPanel", "ResultPanel", "PlayPanel", "StartPanel" })
            Child(canvas, screen);
        GameObject enter = canvas.transform.GetChild(1).gameObject;
        Child(enter, "Title");
        Child(enter, "Levels");
        Child(enter, "LevelImage").AddComponent<RawImage>();
        for (int i = 1; i <= 3; i++) Child(canvas.transform.GetChild(2).gameObject, "Level" + i);
        GameObject cam = new GameObject("Main Camera");
        panda = cam.AddComponent<PandaClick>();
        panda.gradeNumText = NewText("Grade");
        panda.EndtimeText = NewText("Time");
        panda.bambooNumText = NewText("BambooNum");
        panda.ResultgradeNumText = NewText("ResultGrade");
        panda.Resultpanda = new GameObject("Resultpanda").AddComponent<RawImage>();
        panda.arrow = new GameObject("arrow").transform;
        panda.soundAll = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
        cam.AddComponent<makeFood>();
        cam.AddComponent<GetPandaGrade>();
        role = new GameObject("role").transform;
        role.gameObject.AddComponent<RawImage>();
        role.gameObject.AddComponent<pandamove>();
        role.gameObject.AddComponent<Collider2D>();
        role.position = new Vector3(950f, 160f, 0f);
        GameObject food = new GameObject("bamboo") { tag = "Bamboo" };
        food.AddComponent<RawImage>();
        food.AddComponent<AudioSource>();
        food.AddComponent<bamboo>();
        Resources.Register("Panda/food/bamboo", food);
        // A mean of 90 on fingers 1 to 4 gives zero speed, so the panda starts still at x 950.
        Hand("0 90 90 90 90");
        RunFrames(1);
    }

    void Hand(string angles) { host.FingerArray = angles.Split(' '); }

    static void Click(string method) { HostActivity.UnitySendMessage("Main Camera", method, ""); }

    static GameObject[] Bamboo() { return GameObject.FindGameObjectsWithTag("Bamboo"); }

    [Fact]
    public void ARoundCountsCaughtBambooUntilTheCountdownEndsAndBackSendsTheGrade()
    {
        Click("Level1");
        Click("StartButton");
        RunFrames(1);
        Assert.True(canvas.transform.GetChild(4).gameObject.activeSelf);
        // One frame after the start the clock shows 01:04, and at level 1 the first bamboo appears
        // after 8 seconds.
        Assert.Equal("01:04", panda.EndtimeText.text);
        RunSeconds(8.1f);
        GameObject food = Assert.Single(Bamboo());
        Assert.True(food.transform.position.y < 1330f);
        // A trigger with the role catches the bamboo: its sound plays, it is gone 1.2 seconds
        // later, and the grade becomes 200.
        food.SendMessage("OnTriggerEnter2D", role.GetComponent<Collider2D>());
        Assert.True(food.GetComponent<AudioSource>().isPlaying);
        RunSeconds(1.2f);
        Assert.Null(GameObject.Find("bamboo(Clone)"));
        Assert.Equal("200", panda.gradeNumText.text);
        // 56 more seconds end the round: the result panel replaces play, shows grade 200 and one
        // bamboo, and no bamboo is left.
        RunSeconds(56);
        Assert.True(canvas.transform.GetChild(3).gameObject.activeSelf && !canvas.transform.GetChild(4).gameObject.activeSelf);
        Assert.Equal("200", panda.ResultgradeNumText.text);
        Assert.Equal("1", panda.bambooNumText.text);
        Assert.Empty(Bamboo());
        Click("Back");
        Click("RequestPandaGrade");
        // The host must see these three calls in this order over the round end, Back and the grade
        // request.
        Assert.Equal(new[] { "sendToAndroidGameResult(200)", "makePauseUnity()", "sendToAndroidGameResult(200)" }, host.Calls);
    }

    [Fact]
    public void LevelSelectShowsTheArrowUnderTheChosenLevel()
    {
        Click("Level3");
        Click("LevelSelect");
        RunFrames(1);
        Assert.True(canvas.transform.GetChild(2).gameObject.activeSelf && !canvas.transform.GetChild(1).gameObject.activeSelf);
        // Level3 is LevelPanel's third child, so the arrow moves under the chosen level.
        Assert.Same(canvas.transform.GetChild(2).GetChild(2), panda.arrow.parent);
    }

    // Speed (mean of fingers 1-4, clamped to 30..150, minus 90) / 90 x 7 a frame; the thumb is not read.
    [Theory]
    [InlineData("0 120 120 120 120", 2.333f)]
    [InlineData("0 60 60 60 60", -2.333f)]
    [InlineData("0 300 300 300 300", 4.667f)]
    [InlineData("170 90 90 90 90", 0f)]
    public void TheMeanOfFingersOneToFourWalksThePanda(string angles, float step)
    {
        // For example, 300 clamps to 150, so (150 - 90) / 90 x 7 = 4.667; a reading of 120 gives
        // 2.333, and the thumb's 170 is ignored.
        Hand(angles);
        RunFrames(1);
        Assert.Equal(950f + step, role.position.x, 2);
    }

    [Fact]
    public void ThePandaStandsOnceItReachesThePlaceOfTheReading()
    {
        Hand("0 120 120 120 120");
        RunSeconds(10);
        float x = role.position.x;
        RunFrames(10);
        Assert.Equal(x, role.position.x);
        // Starting from 950, the panda must stop where (x + 420.25) / 151.75 rounds to 12, near x
        // 1400.75, and stay there.
        Assert.Equal(12, System.Math.Round((x + 420.25) / 151.75));
    }

    [Theory]
    [InlineData(1, 8f)]
    [InlineData(2, 5f)]
    [InlineData(3, 2f)]
    public void BambooComesEveryElevenMinusThreeTimesLevelSecondsWhilePlaying(int level, float interval)
    {
        Click("Level" + level);
        // A full interval before StartButton must spawn nothing, so the timer only runs while
        // playing; levels 1, 2 and 3 give 11 - 3 x level = 8, 5 and 2 seconds.
        RunSeconds(interval + 0.1f);
        Assert.Empty(Bamboo());
        Click("StartButton");
        RunSeconds(interval - 0.1f);
        Assert.Empty(Bamboo());
        RunSeconds(0.2f);
        Assert.Single(Bamboo());
    }
}
