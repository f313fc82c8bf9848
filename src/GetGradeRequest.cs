/*
 * Exposes two string-argument methods: one sends CatchAppleControll's Grade to the Android
 * activity, the other toggles Time.timeScale between 0 and 1 to pause the game.
 */
using UnityEngine;

public class GetGradeRequest : MonoBehaviour
{
    private CatchAppleControll Instance;
    bool isStop;

    void Start()
    {
        Instance = GameObject.Find("WindAndContro").GetComponent<CatchAppleControll>();
    }


    void Update()
    {

    }
    public void RequestAppleGrade(string str)
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jobj = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        jobj.Call("sendToAndroidGameResult", Instance.Grade);
    }

    public void PressStopUpToDown(string any)
    {
        // isStop starts false, so the first call pauses; Time.deltaTime then reads 0, which
        // freezes Endtime.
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
