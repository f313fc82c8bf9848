/*
 * Drives the catch game's screens from a three-state machine, toggling Canvas children by index
 * each frame and reading CatchAppleControll for the countdown, score and apple count. StartButton
 * moves to Playing, which keeps isPlaying true. The round ends in ResultUI when Endtime drops
 * below zero, when Pause is called, or when CatchAppleControll sets catchUIstate after its last
 * apple.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CatchUIClick : MonoBehaviour
{
    public enum CatchUIState
    {
        StartUI,
        Playing,
        ResultUI,
    }
    private CatchAppleControll catchapple;
    /// <summary>
    /// Internal so CatchAppleControll can switch it to ResultUI.
    /// </summary>
    internal CatchUIState catchUIstate;
    private GameObject Canvas;
    public Text GradeText;
    public Text EndtimeText;
    public Text EndGradeText;
    public Text EndApplenum;
    private int Grade;
    int hour, minute, second;

    void Start()
    {
        // Needs a GameObject named WindAndContro carrying CatchAppleControll, and a Canvas with at
        // least five children.
        catchapple = GameObject.Find("WindAndContro").GetComponent<CatchAppleControll>();
        Canvas = GameObject.Find("Canvas");
        catchUIstate = CatchUIState.StartUI;
    }

    void Update()
    {
        switch (catchUIstate)
        {
            case CatchUIState.StartUI:
                Canvas.transform.GetChild(0).gameObject.SetActive(true);
                Canvas.transform.GetChild(1).gameObject.SetActive(true);
                break;
            case CatchUIState.Playing:
                Canvas.transform.GetChild(0).gameObject.SetActive(false);
                Canvas.transform.GetChild(1).gameObject.SetActive(false);
                Canvas.transform.GetChild(2).gameObject.SetActive(true);
                // Reasserted every frame, so isPlaying stays true for as long as this state lasts.
                catchapple.isPlaying = true;
                // The cast applies to Endtime before dividing: 75.6 s becomes 75, giving hour 0,
                // minute 1, second 15 and the text "01:15"; -0.4 s truncates to 0 and shows
                // "00:00".
                hour = (int)catchapple.Endtime / 3600;
                minute = ((int)catchapple.Endtime - hour * 3600) / 60;
                second = (int)catchapple.Endtime - hour * 3600 - minute * 60;
                EndtimeText.text = string.Format("{0:D2}:{1:D2}", minute, second);
                GradeText.text = catchapple.Grade.ToString();
                // The Win sound plays once, since the state leaves Playing in the same frame.
                if (catchapple.Endtime < 0)
                {
                    GameObject voice = Instantiate(Resources.Load("Win")) as GameObject;
                    StartCoroutine(waittime(voice, 5f));
                    catchUIstate = CatchUIState.ResultUI;
                }
                break;
            case CatchUIState.ResultUI:
                // Cleared every frame here, which halts CatchAppleControll.Update and its
                // countdown.
                catchapple.isPlaying = false;
                Canvas.transform.GetChild(2).gameObject.SetActive(false);
                Canvas.transform.GetChild(3).gameObject.SetActive(true);
                Canvas.transform.GetChild(0).gameObject.SetActive(true);
                Canvas.transform.GetChild(4).gameObject.SetActive(false);
                EndGradeText.text = catchapple.Grade.ToString();
                EndApplenum.text = catchapple.CatchAppleNum.ToString();
                break;
            default:
                break;
        }
    }
    public void StartButton()
    {
        catchUIstate = CatchUIState.Playing;
        GameObject voice = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(voice, 1f));
    }

    public void Back()
    {
        GameObject voice = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(voice, 1f));
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jobj = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        // Sends the current Grade to the Android activity, then asks the activity to pause Unity.
        jobj.Call("sendToAndroidGameResult", catchapple.Grade);
        jobj.Call("makePauseUnity");
    }

    public void Pause()
    {
        catchUIstate = CatchUIState.ResultUI;
    }
    public void reset()
    {
        GameObject voice = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(voice, 1f));
        // Reloads the scene named CatchApple 3 with the legacy Application.LoadLevel.
        Application.LoadLevel("CatchApple 3");
    }

    IEnumerator waittime(GameObject voice, float waittime)
    {
        yield return new WaitForSeconds(waittime);
        Destroy(voice);
    }
}
