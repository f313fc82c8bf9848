/*
 * Guides play through a song by blinking the key to press next and bobbing an arrow above it.
 * ChooseSong picks a note sequence, shows the game UI and sets isstart. Update then maps the note
 * at index to one of five keys and runs a 30-second countdown. The round ends when index passes
 * the end of the song or time runs out. Either ending shows the fifth Canvas child and reports
 * index × 100 to the Android activity, guarded by isSendToAndroid so the result is sent once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TipMove : MonoBehaviour {
    float arrowBaseY;
    internal int index;
    internal int tipRight;
    /// <summary>
    /// Notes range from 1 to 7. Update folds 5, 6 and 7 onto keys 5, 4 and 3, so only five key
    /// children are used.
    /// </summary>
    internal int[] song1 = { 4, 4, 1, 1, 2, 2, 1, 7, 7, 6, 6, 5, 5, 4, 1, 1, 7, 7, 6, 6, 5, 1, 1, 7,7, 6, 6, 5};
    internal int[] song2 = { 3, 3, 4, 3, 6, 5, 3, 3, 4, 3, 7, 6, 3, 3, 1, 7, 6, 5, 4, 7, 7, 5, 3, 4, 3};
    internal int[] songNow;
    public GameObject arrow;
    public bool isstart;
    public Text grade;
    public Text endTime;
    float time;
    /// <summary>
    /// Seconds left in the round. The display truncates, so 29.7 shows as 29.
    /// </summary>
    float countDown =30;
    bool isSendToAndroid=true;
    // Use this for initialization
    void Start () {
        // Base height captured once. Update bobs the arrow between this height and 0.1 above it.
        arrowBaseY = arrow.transform.position.y;
	}

    // Update is called once per frame
    void Update () {
        // Nothing runs until ChooseSong sets both isstart and songNow. This class only reads index
        // and never changes it.
        if (isstart)
        {
            if (index >= songNow.Length)
            {
                GameObject.Find("Canvas").transform.GetChild(4).gameObject.SetActive(true);
                if (isSendToAndroid)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");// 获取Unity接口的类
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("sendToAndroidGameResult", index*100);
                    isSendToAndroid = false;
                }
                
                isstart = false;
                return;
            }
            // Example: note 7 gives 10 − 7 = 3, so the third key child blinks and the arrow's x is
            // 6.82 − 0.15 × 2 = 6.52.
            tipRight = songNow[index];
                if (tipRight >= 5)
                {
                    tipRight = 10 - songNow[index];
                }
            countDown -= Time.deltaTime;
            grade.text = "Grade:" + (index*100).ToString();
            endTime.text = "倒计时:" + ((int)countDown).ToString();
            // On timeout isstart stays true. The countdown text, hint blinking and arrow therefore
            // keep updating every frame while the failure text is shown.
            if (countDown <= 0)
            {
                countDown = 0;
                GameObject.Find("Canvas").transform.GetChild(4).gameObject.SetActive(true);
                Text txt = GameObject.Find("Canvas").transform.GetChild(4).transform.GetChild(1).GetComponent<Text>();
                txt.text = "你失败了";
                if (isSendToAndroid)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");// 获取Unity接口的类
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("sendToAndroidGameResult", index*100);
                    isSendToAndroid = false;
                }
            }
            tipLighting();
            // x steps 0.15 to the left per key, starting from 6.82 for key 1. z follows this
            // object's position.
            arrow.transform.position = new Vector3(6.82f- 0.15f*(tipRight-1), arrowBaseY + Mathf.PingPong(Time.time / 5, 0.1f), transform.position.z);
        }
        
    }


    /// <summary>
    /// The same once-only result report as in Update, wrapped as a coroutine.
    /// </summary>
    IEnumerator SendToAndroid()
    {
        if (isSendToAndroid)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");// 获取Unity接口的类
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("sendToAndroidGameResult", index * 100);
            isSendToAndroid = false;
        }
        yield return 0.00001f;

    }


    /// <summary>
    /// 提示某个白键亮
    /// </summary>
    void tipLighting()
    {
        // One-second blink cycle: the key is on for the first half, off for the second, then the
        // timer resets. At exactly 0.5 neither branch fires. Child index tipRight − 1 maps keys
        // 1–5 to children 0–4.
        time += Time.deltaTime;
        if (time < 0.5f)
        {
            transform.GetChild(tipRight - 1).gameObject.SetActive(true);
        }
        if (time > 0.5f && time < 1)
        {
            transform.GetChild(tipRight - 1).gameObject.SetActive(false);
        }
        if (time > 1)
        {
            time = 0;
        }
    }

    public void ChooseSong(int songNum)
    {
        // Only 1 and 2 start a song. Any other number leaves isstart false and changes nothing.
        switch (songNum)
        {
            case 1:
                songNow = song1;
                GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(true);
                GameObject.Find("Canvas").transform.GetChild(2).gameObject.SetActive(true);
                GameObject.Find("main").transform.GetChild(0).gameObject.SetActive(true);
                GameObject.Find("main").transform.GetChild(1).gameObject.SetActive(true);
                isstart = true;
                break;
            case 2:
                songNow = song2;
                GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(true);
                GameObject.Find("Canvas").transform.GetChild(2).gameObject.SetActive(true);
                GameObject.Find("main").transform.GetChild(0).gameObject.SetActive(true);
                GameObject.Find("main").transform.GetChild(1).gameObject.SetActive(true);
                isstart = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 返回键点击事件
    /// </summary>
    public void back()
    {
        // The same pause request as the hand script's back handler.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");// 获取Unity接口的类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("makePauseUnity");
    }


    /// <summary>
    /// 游戏结束弹出框继续
    /// </summary>
    public void reset()
    {
        // Reloading the scene creates fresh instances, so the countdown, index-based score and
        // isSendToAndroid return to their initial values.
        Application.LoadLevel("Piano Game 1");
    }
}
