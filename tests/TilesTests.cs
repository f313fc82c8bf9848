/*
 * Plays the tiles game through registered scenes. PianoTest gets a five-finger hand, hidden green
 * marks, the BlackBlocks controller and the score and time texts; End gets four labels; Start gets
 * the menu script. A round zeroes the static DataSave.Score and loads PianoTest, after which keys
 * A to G hit columns 0 to 4. Other tests cover the end screen's rating bands, the balloon game's
 * Sound script, and the typed finger turn through AllMessage and RotateControl.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The tiles game (PianoTest, End, Start), the balloon game and the finger turn.</summary>
public class TilesTests : EngineTest
{
    /// <summary>
    /// Key i hits block column i.
    /// </summary>
    static readonly KeyCode[] Keys = { KeyCode.A, KeyCode.S, KeyCode.D, KeyCode.F, KeyCode.G };

    static void RegisterScenes()
    {
        SceneManager.Register("Start", () => new GameObject("Menu").AddComponent<StartBtnMove>());
        SceneManager.Register("PianoTest", () =>
        {
            GameObject hand = new GameObject("hand_r"), green = new GameObject("green");
            for (int i = 0; i < 5; i++)
            {
                Child(hand, "finger" + i).AddComponent<Animator>();
                GameObject mark = Child(green, "mark" + i);
                // The marks are tagged green and start hidden, so FindGameObjectsWithTag, which
                // returns only active objects, finds just the ones the game shows.
                mark.tag = "green";
                mark.SetActive(false);
            }
            GameObject prefab = new GameObject("BlackBlock");
            prefab.AddComponent<Block1>();
            Resources.Register("BlackBlock", prefab);
            new GameObject("BlackBlocks").AddComponent<ModelController>().BlackBlock = prefab;
            DataSave data = new GameObject("Data").AddComponent<DataSave>();
            data.scoreText = NewText("Score");
            data.timeText = NewText("Time");
        });
        SceneManager.Register("End", EndScreen);
    }

    static void EndScreen()
    {
        GameObject bg = new GameObject("Start-bg");
        // End writes the score into label 2 and the rating into label 3.
        for (int i = 0; i < 4; i++) Child(bg, "label" + i).AddComponent<UILabel>();
        bg.AddComponent<End>();
    }

    static Transform Blocks() { return GameObject.Find("BlackBlocks").transform; }

    static Block1 Block(int i) { return Blocks().GetChild(i).GetComponent<Block1>(); }

    static string Label(int i) { return GameObject.Find("Start-bg").transform.GetChild(i).GetComponent<UILabel>().text; }

    static void StartRound()
    {
        RegisterScenes();
        // Score is static and outlives scenes, so it is zeroed before each round.
        DataSave.Score = 0;
        SceneManager.LoadScene("PianoTest");
        RunFrames(1);
    }

    [Fact]
    public void ATilesRoundScoresEachBottomKeyThenEndsWithItsRatingAndReturnsToStart()
    {
        StartRound();
        Assert.Equal(5, Blocks().childCount);
        for (int i = 0; i < 5; i++) Assert.Equal(i, Block(i).rowIndex);
        int column = Block(0).columnIndex;
        Block1 second = Block(1);
        // The bottom block's key scores 1, sets the animator bool index plus column+1 and shows
        // that finger's green mark. The rows then shift down: the old second block becomes child 0
        // at row 0, and a new block fills row 4.
        Input.PressKey(Keys[column]);
        RunFrames(1);
        Assert.Equal(1, DataSave.Score);
        Assert.Equal("得分：1", GameObject.Find("Score").GetComponent<Text>().text);
        Assert.True(GameObject.Find("hand_r").transform.GetChild(column).GetComponent<Animator>().GetBool("index" + (column + 1)));
        Assert.True(GameObject.Find("green").transform.GetChild(column).gameObject.activeSelf);
        Assert.Equal(5, Blocks().childCount);
        Assert.Same(second, Block(0));
        Assert.Equal(new Vector3(second.columnIndex, 0, 0), second.transform.localPosition);
        Assert.Equal(4, Block(4).rowIndex);
        // After 0.6 seconds the bool is cleared and no green mark is left.
        RunSeconds(0.6f);
        Assert.False(GameObject.Find("hand_r").transform.GetChild(column).GetComponent<Animator>().GetBool("index" + (column + 1)));
        Assert.Empty(GameObject.FindGameObjectsWithTag("green"));

        // Eleven more hits bring the score to 12. The time text then reads 13.9 after its label,
        // and the scene switches to End between 13.8 and 14.1 seconds later.
        for (int hit = 2; hit <= 12; hit++)
        {
            Input.PressKey(Keys[Block(0).columnIndex]);
            RunFrames(1);
        }
        Assert.Equal(12, DataSave.Score);
        Assert.StartsWith("时间:13.9", GameObject.Find("Time").GetComponent<Text>().text);
        RunSeconds(13.8f);
        Assert.Equal("PianoTest", SceneManager.GetActiveScene().name);
        RunSeconds(0.3f);
        Assert.Equal("End", SceneManager.GetActiveScene().name);
        // A score of 12 falls in the 10 to 19 band.
        Assert.Equal("12", Label(2));
        Assert.Equal("哎呦不错哦", Label(3));

        // Return goes to Start. Space then reloads PianoTest, with the score back at 0.
        Input.PressKey(KeyCode.Return);
        RunFrames(1);
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain(Engine.Logged, line => line.Contains("Exception"));
        Input.PressKey(KeyCode.Space);
        RunFrames(1);
        Assert.Equal("PianoTest", SceneManager.GetActiveScene().name);
        Assert.Equal(0, DataSave.Score);
    }

    [Fact]
    public void AKeyOfAnotherColumnDoesNothing()
    {
        StartRound();
        Block1 bottom = Block(0);
        // Column plus one, modulo 5, is always another column; for example, column 4 gives key A
        // for column 0.
        Input.PressKey(Keys[(bottom.columnIndex + 1) % 5]);
        RunFrames(1);
        Assert.Equal(0, DataSave.Score);
        Assert.Same(bottom, Block(0));
        Assert.Equal(0, bottom.rowIndex);
        Assert.Empty(GameObject.FindGameObjectsWithTag("green"));
    }

    /// <summary>
    /// The bands switch at 10, 20 and 30, as the edge pairs 9/10, 19/20 and 29/30 show.
    /// </summary>
    [Theory]
    [InlineData(9, "革命尚未成功 同志仍需努力")]
    [InlineData(10, "哎呦不错哦")]
    [InlineData(19, "哎呦不错哦")]
    [InlineData(20, "干的漂亮")]
    [InlineData(29, "干的漂亮")]
    [InlineData(30, "完美")]
    public void TheEndScreenRatesTheScoreByBands(int score, string rating)
    {
        DataSave.Score = score;
        EndScreen();
        RunFrames(1);
        Assert.Equal(score.ToString(), Label(2));
        Assert.Equal(rating, Label(3));
    }

    static Sound Balloons()
    {
        // Canvas holds the burst source and Game holds the cue source; the four clips are indexed
        // by the tests.
        Child(new GameObject("QiQiuAll"), "balloon");
        new GameObject("Canvas").AddComponent<AudioSource>();
        GameObject game = new GameObject("Game");
        game.AddComponent<AudioSource>();
        Sound sound = game.AddComponent<Sound>();
        sound.sound = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
        sound.GradeText = NewText("Grade");
        return sound;
    }

    [Fact]
    public void SpacePopsTheBalloonScoresAndPlaysThenItReturnsAfterTwoSeconds()
    {
        Sound sound = Balloons();
        GameObject balloon = GameObject.Find("balloon");
        RunFrames(1);
        // Space hides the balloon, plays clip 0 on Canvas and plays clip 1 on Game. The score text
        // shows 100 only one frame later, and the balloon returns after about two seconds.
        Input.PressKey(KeyCode.Space);
        RunFrames(1);
        Assert.False(balloon.activeSelf);
        AudioSource burst = GameObject.Find("Canvas").GetComponent<AudioSource>();
        Assert.Same(sound.sound[0], burst.clip);
        Assert.True(burst.isPlaying);
        Assert.Same(sound.sound[1], sound.GetComponent<AudioSource>().clip);
        Assert.True(sound.GetComponent<AudioSource>().isPlaying);
        RunFrames(1);
        Assert.Equal("得分：100", sound.GradeText.text);
        RunSeconds(1.9f);
        Assert.False(balloon.activeSelf);
        RunSeconds(0.2f);
        Assert.True(balloon.activeSelf);
    }

    /// <summary>
    /// The data give clip 1 at 4.9, 2 at 5, 3 at 14.9 and 0 at 15.
    /// </summary>
    [Theory]
    [InlineData(4.9f, 1)]
    [InlineData(5f, 2)]
    [InlineData(14.9f, 3)]
    [InlineData(15f, 0)]
    public void TheCueIsChosenByTimeAndKeptFromFifteenSeconds(float time, int clip)
    {
        Sound sound = Balloons();
        sound.PlaySoundTip(time);
        Assert.Same(sound.sound[clip], sound.GetComponent<AudioSource>().clip);
    }

    /// <summary>
    /// Builds a left hand, types the text into a UIInput and sets the finger on AllMessage. It then
    /// sends FingerRotate after one start-up frame.
    /// </summary>
    static Transform FingerTurn(int fingerNum, float startZ, string typed)
    {
        GameObject hand = new GameObject("hand_l");
        for (int i = 0; i < 5; i++) Child(hand, "finger" + i);
        Transform finger = hand.transform.GetChild(fingerNum);
        finger.localEulerAngles = new Vector3(0, 0, startZ);
        new GameObject("Input").AddComponent<UIInput>().value = typed;
        GameObject control = new GameObject("Control");
        control.AddComponent<AllMessage>().FingerNum = fingerNum;
        control.AddComponent<RotateControl>();
        RunFrames(1);
        HostActivity.UnitySendMessage("Control", "FingerRotate", "");
        return finger;
    }

    /// <summary>
    /// From 0, a target of 30 gives 10 after ten frames and ends at 29. A target of -15 gives 350
    /// and then ends at 344, one degree per frame.
    /// </summary>
    [Theory]
    [InlineData(2, 0f, "30", 10f, 29f)]
    [InlineData(4, 0f, "-15", 350f, 344f)]
    public void ATypedAngleTurnsTheFingerADegreeAFrameUntilReached(int fingerNum, float startZ, string typed, float afterTen, float end)
    {
        Transform finger = FingerTurn(fingerNum, startZ, typed);
        UIInput input = GameObject.Find("Input").GetComponent<UIInput>();
        // Sending FingerRotate clears and deselects the input.
        Assert.Equal("", input.value);
        Assert.False(input.isSelected);
        RunFrames(11);
        Assert.Equal(afterTen, finger.eulerAngles.z, 3);
        RunFrames(30);
        Assert.Equal(end, finger.eulerAngles.z, 3);
        Assert.False(GameObject.Find("Control").GetComponent<AllMessage>().IsReceive);
    }

    [Fact]
    public void TextThatIsNotANumberThrowsAndTurnsNothing()
    {
        Transform finger = FingerTurn(1, 0f, "abc");
        // Non-numeric text logs a FormatException, leaves the finger at 0, keeps the text and
        // leaves IsReceive false.
        Assert.Contains(Engine.Logged, line => line.StartsWith("FormatException"));
        RunFrames(5);
        Assert.Equal(0f, finger.eulerAngles.z);
        Assert.False(GameObject.Find("Control").GetComponent<AllMessage>().IsReceive);
        Assert.Equal("abc", GameObject.Find("Input").GetComponent<UIInput>().value);
    }
}
