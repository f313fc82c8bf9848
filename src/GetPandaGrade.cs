/*
 * Does the same for the panda game: sends PandaClick's gradeNum, found on Main Camera, to the
 * Android activity, and toggles Time.timeScale between 0 and 1.
 */
using UnityEngine;

public class GetPandaGrade : MonoBehaviour {
    bool isStop;
    private PandaClick Instance;
	void Start ()
    {
        Instance = GameObject.Find("Main Camera").GetComponent<PandaClick>();
    }
	
	
	void Update ()
    {
	
	}
    public void RequestPandaGrade(string str)
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jobj = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        jobj.Call("sendToAndroidGameResult", Instance.gradeNum);
    }

    public void PressStopUpToDown(string any)
    {
        // The first call pauses and the second resumes; a timeScale of 0 also stops PandaClick's
        // countdown.
        isStop = !isStop;
        if (isStop)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }
}
