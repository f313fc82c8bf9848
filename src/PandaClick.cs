/*
 * Runs the panda game's screens as a four-state machine, each frame switching Canvas children 1 to
 * 5 by index for the current state. Level1 to Level3 set speedLevel and return to EnterSelect, and
 * StartButton begins GameStart. GameStart's 65-second countdown ends in ShowResult, and Again
 * reloads the scene. makeFood also reads speedLevel to pace bamboo spawning, while GetPandaGrade
 * and Back send gradeNum to the Android activity.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PandaClick : MonoBehaviour
{
    public enum State
    {
        EnterSelect,
        LevelSelect,
        GameStart,
        ShowResult,
    }
    /// <summary>
    /// Set only to 1, 2 or 3 here; it picks the arrow's parent, the level texture name and
    /// makeFood's spawn interval.
    /// </summary>
    public int speedLevel = 1;
    public State state;
    public int gradeNum = 100;
    private GameObject canvas;
    public Text gradeNumText;
    public Text EndtimeText;
    public Text bambooNumText;
    public Text ResultgradeNumText;
    public int bambooNum;
    public RawImage Resultpanda;
    public float Endtime = 65;
    /// <summary>
    /// Seconds since the result panda last changed frame.
    /// </summary>
    private float Showpanda;
    /// <summary>
    /// Frame number, 1 to 3, of the result animation, used in the resource path.
    /// </summary>
    private int showpandanum = 1;
    public Transform arrow;
    private bool runOne = true;
    /// <summary>
    /// False until a level button is pressed; after that, EnterSelect also shows that level's
    /// image.
    /// </summary>
    private bool IsSelectLevel;
    int hour, minute, second;
    public AudioClip[] soundAll;

    void Start()
    {
        canvas = GameObject.Find("Canvas");
        state = State.EnterSelect;
    }

    void Update()
    {
        switch (state)
        {
            case State.EnterSelect:
                if (IsSelectLevel)
                {
                    canvas.transform.GetChild(1).gameObject.SetActive(true);
                    canvas.transform.GetChild(2).gameObject.SetActive(false);
                    canvas.transform.GetChild(3).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).gameObject.SetActive(false);
                    canvas.transform.GetChild(5).gameObject.SetActive(true);
                    RawImage SelectLevelimage = canvas.transform.GetChild(1).GetChild(2).GetComponent<RawImage>();
                    // Loads, for speedLevel 2, Panda/PandaLevel/Level2 into the RawImage at child
                    // 2 of canvas child 1, reloading it every frame.
                    SelectLevelimage.texture = Resources.Load("Panda/PandaLevel/Level" + speedLevel) as Texture;
                }
                else
                {
                    canvas.transform.GetChild(1).gameObject.SetActive(true);
                    canvas.transform.GetChild(2).gameObject.SetActive(false);
                    canvas.transform.GetChild(3).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).gameObject.SetActive(false);
                    canvas.transform.GetChild(5).gameObject.SetActive(true);
                }
                break;
            case State.LevelSelect:
                canvas.transform.GetChild(1).gameObject.SetActive(false);
                canvas.transform.GetChild(2).gameObject.SetActive(true);
                // speedLevel 1 to 3 maps to the panel's children 0 to 2; the arrow is reparented
                // every frame while this screen is open.
                arrow.SetParent(canvas.transform.GetChild(2).GetChild(speedLevel - 1));
                canvas.transform.GetChild(3).gameObject.SetActive(false);
                canvas.transform.GetChild(4).gameObject.SetActive(false);
                canvas.transform.GetChild(5).gameObject.SetActive(false);
                break;
            case State.GameStart:
                canvas.transform.GetChild(1).gameObject.SetActive(false);
                canvas.transform.GetChild(2).gameObject.SetActive(false);
                canvas.transform.GetChild(3).gameObject.SetActive(false);
                // Child 5 is not touched here, so it keeps whatever the previous state left.
                canvas.transform.GetChild(4).gameObject.SetActive(true);
                // Counts down in scaled time, so a timeScale of 0 freezes it.
                Endtime -= Time.deltaTime;
                if (Endtime <= 0)
                {
                    // Fires once, because state leaves GameStart in this same frame.
                    GameObject voice = Instantiate(Resources.Load("Win")) as GameObject;
                    StartCoroutine(waittime(voice, 5f));
                    state = State.ShowResult;
                }
                gradeNumText.text = gradeNum.ToString();
                // The text is still written on the final frame: 65 s shows "01:05", and a slightly
                // negative Endtime truncates to "00:00".
                hour = (int)Endtime / 3600;
                minute = ((int)Endtime - hour * 3600) / 60;
                second = (int)Endtime - hour * 3600 - minute * 60;
                EndtimeText.text = string.Format("{0:D2}:{1:D2}", minute, second);
                break;
            case State.ShowResult:
                canvas.transform.GetChild(1).gameObject.SetActive(false);
                canvas.transform.GetChild(2).gameObject.SetActive(false);
                canvas.transform.GetChild(3).gameObject.SetActive(true);
                canvas.transform.GetChild(4).gameObject.SetActive(false);
                canvas.transform.GetChild(5).gameObject.SetActive(false);
                ResultgradeNumText.text = gradeNum.ToString();
                bambooNumText.text = bambooNum.ToString();
                // Every 0.5 s the result image steps through Panda/PandaMove/1, 2 and 3, then
                // wraps back to 1.
                Showpanda += Time.deltaTime;
                if (Showpanda > 0.5f)
                {
                    Resultpanda.texture = Resources.Load("Panda/PandaMove/" + showpandanum) as Texture;
                    showpandanum++;
                    if (showpandanum > 3)
                    {
                        showpandanum = 1;
                    }
                    Showpanda = 0f;
                }
                // Clears every Bamboo-tagged object on each frame of the result screen, including
                // any still falling from GameStart.
                GameObject[] bamBoos = GameObject.FindGameObjectsWithTag("Bamboo");
                for (int i = 0; i < bamBoos.Length; i++)
                {
                    Destroy(bamBoos[i]);
                }
                break;
            default:
                break;
        }
    }

    public void StartButton()
    {
        GameObject voice = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(voice, 1f));
        // Can be called from any state; Endtime is not reset, so the remaining time carries over.
        state = State.GameStart;
    }

    public void LevelSelect()
    {
        GameObject voice = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(voice, 1f));
        state = State.LevelSelect;
    }

    public void Back()
    {
        GameObject voice = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(voice, 1f));
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jobj = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        jobj.Call("sendToAndroidGameResult", gradeNum);
        jobj.Call("makePauseUnity");
    }

    public void Pause()
    {
        // Jumps straight to the result screen without the Win sound.
        state = State.ShowResult;
    }

    public void Level1()
    {
        GameObject voice = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(voice, 1f));
        // Setting IsSelectLevel makes EnterSelect show the chosen level's image from now on.
        IsSelectLevel = true;
        speedLevel = 1;
        state = State.EnterSelect;
    }

    public void Level2()
    {
        GameObject voice = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(voice, 1f));
        speedLevel = 2;
        IsSelectLevel = true;
        state = State.EnterSelect;
    }

    public void Level3()
    {
        GameObject voice = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(voice, 1f));
        speedLevel = 3;
        IsSelectLevel = true;
        state = State.EnterSelect;
    }

    public void Again()
    {
        GameObject voice = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(voice, 1f));
        Application.LoadLevel("HungryPanda");
    }

    /// <summary>
    /// Destroys a spawned sound object after waittime seconds of scaled time.
    /// </summary>
    IEnumerator waittime(GameObject voice, float waittime)
    {
        yield return new WaitForSeconds(waittime);
        Destroy(voice);
    }
}
