/*
 * Runs a timed hand-exercise sequence on Android. Start reads fifteen calibration values from the
 * activity's getConfigArray into minimum, middle and maximum sets, and ExerciseALL hands over a
 * gesture list and starts the clock. Every 80 seconds Update starts the next gesture. CheckGesture
 * then either builds a five-value target string for the glove or sets the HandGesture animator
 * integer, tints the matching image and starts a spoken announcement. While isStartToLower is set,
 * sendToLowerComputer alternates that target with the resting minimum pose, and public methods let
 * UI callers skip ahead, restart, pause or reload.
 */
using UnityEngine;
using System.Collections;
using System.IO.Ports; //引用串口通信类
using UnityEngine.UI;

public class animatorControll : MonoBehaviour
{
    [Header("当前句柄显示")]
    [SerializeField]
    private Text NowGestureStateString;

    [Header("当前句柄状态")]
    [SerializeField]
    private string NowGestureStringtext;

    [Header("当前选中句柄")]
    public GestureType NowGesture;

    private int state = 1;                         //手型数量编号

    [Header("句柄动作ani")]
    [SerializeField]
    private Animator HandAnimator;                            //句柄动作ani，放在模型handRobot_right中

    void Start()
    {
        // These calls reach the Android activity, so this runs only on an Android player;
        // getConfigArray must return at least 15 strings or the index reads below throw.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        FingerAllInitNum = jo.Call<string[]>("getConfigArray");
        // Entries 0–4 are the minimum values, 5–9 the middle and 10–14 the maximum, one per finger
        // slot, replacing the field defaults.
        FingerMinNum = new string[] { FingerAllInitNum[0], FingerAllInitNum[1], FingerAllInitNum[2], FingerAllInitNum[3], FingerAllInitNum[4] };
        FingerMiddleNum = new string[] { FingerAllInitNum[5], FingerAllInitNum[6], FingerAllInitNum[7], FingerAllInitNum[8], FingerAllInitNum[9] };
        FingerMaxNum = new string[] { FingerAllInitNum[10], FingerAllInitNum[11], FingerAllInitNum[12], FingerAllInitNum[13], FingerAllInitNum[14] };
        // This is the resting pose sent to the glove: the five minimums joined by spaces, so
        // minimums 5, 6, 7, 8 and 9 give "5 6 7 8 9".
        FingerMinNumInit = FingerMinNum[0] + " " + FingerMinNum[1] + " " + FingerMinNum[2] + " " + FingerMinNum[3] + " " + FingerMinNum[4];

    }
    void Update()

    {
        // Nothing in this class clears isStartToLower, so after the first glove gesture sending
        // runs every frame through later gestures; animator-only gestures send the resting string.
        if (isStartToLower)
        {
            sendToLowerComputer(toLowerAngle);
        }
        if (isStart)
        {
            waittime += Time.deltaTime;
            // Each gesture lasts 80 seconds of frame time before the next entry starts.
            if (waittime > 80)
            {
                // The entry that starts is the one posed, shown, spoken and sent for the next 80
                // seconds; the index then points at the following entry.
                NowGesture = NowGestureALL[NowGestureNum];
                NowGestureNum++;
                waittime = 0;
                CheckGesture();
                // Wrapping to 0 makes the list loop, and the check comes after the increment, so
                // the entry just started is never skipped.
                if (NowGestureNum >= NowGestureALL.Length)
                {
                    NowGestureNum = 0;
                }
                // Restarts the count that sendToLowerComputer raises on each resting-pose send.
                NowGestureNumber = 1;

            }
        }
    }

    /// <summary>
    /// Returns the Chinese spoken label for a gesture. NoGesture and Normal share one label, as do
    /// FourFingersAdduct and StretchFourFingers. Any other value returns string.Empty, so its
    /// announcement is only the prefix.
    /// </summary>
    private string SayName(GestureType gesture)
    {
        switch (gesture)
        {
            case GestureType.NoGesture:
                return "无状态";
            case GestureType.Normal:
                return "无状态";
            case GestureType.Fist:
                return "握拳";
            case GestureType.ThumbIndex:
                return "对食指";
            case GestureType.ThumbMiddle:
                return "对中指";
            case GestureType.ThumbRing:
                return "对无名指";
            case GestureType.ThumbPinky:
                return "对小拇指";
            case GestureType.ThumbPalm:
                return "对大拇指";
            case GestureType.ThreeFingersGrab:
                return "三指抓握";
            case GestureType.FiveFingersGrab:
                return "五指抓握";
            case GestureType.FourFingersAdduct:
                return "伸四指";
            case GestureType.FiveFingersAdduct:
                return "伸五指";
            case GestureType.SphericalGrab:
                return "球状抓握";
            case GestureType.CylindricalGrab:
                return "柱状抓握";
            case GestureType.FiveFingersStretch:
                return "五指伸展";
            case GestureType.StretchIndex:
                return "伸食指";
            case GestureType.StretchIndexMiddle:
                return "伸食指中指";
            case GestureType.StretchInMidRing:
                return "伸食指中指无名指";
            case GestureType.StretchPinky:
                return "伸小拇指";
            case GestureType.StretchRingPinky:
                return "伸无名指小指";

            case GestureType.StretchMidRinPin:
                return "伸中指无名指小指";
            case GestureType.StretchFourFingers:
                return "伸四指";
            case GestureType.NearJointsBending:
                return "近端屈伸";
            case GestureType.FarJointsBending:
                return "远端屈伸";
            case GestureType.StretchThumb:
                return "伸拇指";
            case GestureType.StretchMiddle:
                return "伸中指";
            case GestureType.StretchRing:
                return "伸无名指";

        }
        return string.Empty;

    }
    /// <summary>
    /// Speaks speechText through the activity's u3dTTS, then after delay seconds re-arms runOne
    /// so the next gesture can be announced.
    /// </summary>
    IEnumerator playvoice(string speechText, float delay)
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("u3dTTS", speechText, "6");
        // Until the delay passes runOne stays false, so CheckGesture calls in that window start no
        // second announcement.
        yield return new WaitForSeconds(delay);
        runOne = true;

    }

    /// <summary>
    /// Calibration defaults; Start replaces all three sets from the activity before any gesture
    /// runs.
    /// </summary>
    private string[] FingerMinNum = new string[] { "0", "0", "0", "0", "0" };
    internal string[] FingerMaxNum = new string[] { "180", "180", "180", "180", "180" };
    string[] FingerMiddleNum = new string[] { "90", "90", "90", "90", "90" };
    /// <summary>
    /// Lets sendToLowerComputer make at most one send until ActionWaitTime re-arms it.
    /// </summary>
    bool SendComplete = true;
    bool runOne = true;
    [Header("一整套的手型状态，放在list中")]
    public GestureType[] NowGestureALL;                       //一整套的手型状态，放在list中
    int NowGestureNum;                 //一整套的手型状态，放在list中的对应手型
    int NowGestureNumber = 1;         //一整套的手型状态，放在list中发送数据的对应手型
    internal bool isStart;
    internal float waittime;
    /// <summary>
    /// Five space-separated values built by CheckGesture and sent on each target send.
    /// </summary>
    string toLowerAngle;
    public GameObject All;
    float ActionTime;
    int[] InitAngle;
    internal bool isStartToLower;

    internal float MaxPercent;
    string FingerMinNumInit;
    string[] FingerAllInitNum;
    float ActionWaitTime;


    /// <summary>
    /// Sets the list and starts the clock; a call while a sequence runs restarts it at entry 0. An
    /// empty list throws in Update when NowGestureALL[0] is read.
    /// </summary>
    public void ExerciseALL(GestureType[] ReceiveNowGestureALL)                       //一整套的手型状态，放在list中
    {
        NowGestureNum = 0;
        NowGestureALL = ReceiveNowGestureALL;           //一整套的手型状态，放在list中接受的手型
        isStart = true;
        // 80 is the Update threshold, so the first gesture starts on the next frame instead of 80
        // seconds later.
        waittime = 80;
    }

    void sendToLowerComputer(string toLowerAngle)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // ActionTime runs a 4-second cycle: one target send in its first 2 seconds, one resting
        // send between 2 and 4, then a reset. ActionWaitTime re-arms SendComplete every 2 seconds,
        // allowing one send per half.
        ActionTime = ActionTime + Time.deltaTime;
        ActionWaitTime = ActionWaitTime + Time.deltaTime;
        if (ActionWaitTime > 2)
        {
            SendComplete = true;
            ActionWaitTime = 0;
        }
        // Tracing from zero: the first frame sends the target and clears SendComplete. Just past 2
        // s the wait re-arms and the second branch sends the rest pose. Past 4 s neither branch
        // matches and ActionTime resets, so the target goes out again once SendComplete is
        // re-armed. Exact values of 2 and 4 match no branch.
        if (ActionTime < 2 && SendComplete)
        {

            jo.Call("sendToLowerComputer", toLowerAngle);
            SendComplete = false;
        }
        if (ActionTime > 2 && ActionTime < 4 && SendComplete)
        {

            jo.Call("sendToLowerComputer", FingerMinNumInit);
            // Counts resting sends since Update last set it to 1.
            NowGestureNumber++;
            SendComplete = false;
        }
        if (ActionTime > 4)
        {
            ActionTime = 0;
        }
    }

    public void SendData()
    {

    }

    /// <summary>
    /// Sets up the current gesture. Glove branches build toLowerAngle from the calibrated minimum,
    /// middle or maximum values; animator-only branches set a HandGesture integer, hold the glove
    /// at the resting pose and leave no image tinted.
    /// </summary>
    public void CheckGesture()
    {
        // Starting from the resting pose means branches that only set the animator leave the glove
        // target at the minimums.
        toLowerAngle = FingerMinNumInit;
        // This first call recolors the image grid for every gesture, including animator-only ones;
        // the calls inside branches repeat it with the same value.
        ShowNowGesture(NowGesture);
        if (NowGesture == GestureType.Fist)
        {
            ShowNowGesture(NowGesture);
            // Fist puts all five slots at their maximum. Going by the thumb branches, slot 0 goes
            // with the thumb and slots 1–4 with index, middle, ring and pinky.
            toLowerAngle = FingerMaxNum[0] + " " + FingerMaxNum[1] + " " + FingerMaxNum[2] + " " + FingerMaxNum[3] + " " + FingerMaxNum[4];
            // Turns on per-frame sending in Update; each glove branch sets it.
            isStartToLower = true;
            // runOne lets only one announcement start until playvoice re-arms it 0.1 seconds
            // later.
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.Normal)
        {
            // Animator-only branch: sets HandGesture to 2, and the glove keeps the resting string
            // set above.
            HandAnimator.SetInteger("HandGesture", 2);
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.ThumbIndex)
        {
            ShowNowGesture(NowGesture);
            // ThumbIndex puts slots 0 and 1 at maximum and the rest at minimum; the next three
            // branches move the second maximum from slot 1 to slots 2, 3 and 4.
            toLowerAngle = FingerMaxNum[0] + " " + FingerMaxNum[1] + " " + FingerMinNum[2] + " " + FingerMinNum[3] + " " + FingerMinNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.ThumbMiddle)
        {
            ShowNowGesture(NowGesture);
            toLowerAngle = FingerMaxNum[0] + " " + FingerMinNum[1] + " " + FingerMaxNum[2] + " " + FingerMinNum[3] + " " + FingerMinNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.ThumbRing)
        {
            ShowNowGesture(NowGesture);
            toLowerAngle = FingerMaxNum[0] + " " + FingerMinNum[1] + " " + FingerMinNum[2] + " " + FingerMaxNum[3] + " " + FingerMinNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.ThumbPinky)
        {
            ShowNowGesture(NowGesture);
            toLowerAngle = FingerMaxNum[0] + " " + FingerMinNum[1] + " " + FingerMinNum[2] + " " + FingerMinNum[3] + " " + FingerMaxNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.CylindricalGrab)
        {
            ShowNowGesture(NowGesture);
            // Cylindrical grab uses 85% of the thumb maximum and 80% of the others, each rounded,
            // so a maximum of 180 gives 153 and 144. Each string must parse as a float.
            toLowerAngle = Mathf.Round(float.Parse(FingerMaxNum[0]) * 0.85f) + " " + Mathf.Round(float.Parse(FingerMaxNum[1]) * 0.8f) + " " + Mathf.Round(float.Parse(FingerMaxNum[2]) * 0.8f) + " " + Mathf.Round(float.Parse(FingerMaxNum[3]) * 0.8f) + " " + Mathf.Round(float.Parse(FingerMaxNum[4]) * 0.8f);
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.SphericalGrab)
        {
            ShowNowGesture(NowGesture);
            // Spherical grab uses 90% of every maximum, so 180 becomes 162.
            toLowerAngle = Mathf.Round(float.Parse(FingerMaxNum[0]) * 0.9f) + " " + Mathf.Round(float.Parse(FingerMaxNum[1]) * 0.9f) + " " + Mathf.Round(float.Parse(FingerMaxNum[2]) * 0.9f) + " " + Mathf.Round(float.Parse(FingerMaxNum[3]) * 0.9f) + " " + Mathf.Round(float.Parse(FingerMaxNum[4]) * 0.9f);
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.NearJointsBending)
        {
            HandAnimator.SetInteger("HandGesture", 8);
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.FarJointsBending)
        {
            ShowNowGesture(NowGesture);
            // Thumb at minimum and the other four at maximum; StretchFourFingers builds the same
            // string.
            toLowerAngle = FingerMinNum[0] + " " + FingerMaxNum[1] + " " + FingerMaxNum[2] + " " + FingerMaxNum[3] + " " + FingerMaxNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.FiveFingersStretch)
        {
            HandAnimator.SetInteger("HandGesture", 10);
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.FourFingersAdduct)
        {
            HandAnimator.SetInteger("HandGesture", 11);
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.FiveFingersAdduct)
        {

            HandAnimator.SetInteger("HandGesture", 12);
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.ThumbPalm)
        {

            HandAnimator.SetInteger("HandGesture", 13);
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.ThreeFingersGrab)
        {
            ShowNowGesture(NowGesture);
            // Middle values in slots 0–2 and minimum in slots 3 and 4.
            toLowerAngle = FingerMiddleNum[0] + " " + FingerMiddleNum[1] + " " + FingerMiddleNum[2] + " " + FingerMinNum[3] + " " + FingerMinNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.FiveFingersGrab)
        {
            ShowNowGesture(NowGesture);
            // All five slots at their middle value.
            toLowerAngle = FingerMiddleNum[0] + " " + FingerMiddleNum[1] + " " + FingerMiddleNum[2] + " " + FingerMiddleNum[3] + " " + FingerMiddleNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.StretchIndex)
        {
            ShowNowGesture(NowGesture);
            // Only slot 1 is at maximum; the three branches after this move that maximum to slots
            // 2, 3 and 4.
            toLowerAngle = FingerMinNum[0] + " " + FingerMaxNum[1] + " " + FingerMinNum[2] + " " + FingerMinNum[3] + " " + FingerMinNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.StretchMiddle)
        {
            ShowNowGesture(NowGesture);
            toLowerAngle = FingerMinNum[0] + " " + FingerMinNum[1] + " " + FingerMaxNum[2] + " " + FingerMinNum[3] + " " + FingerMinNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.StretchRing)
        {
            ShowNowGesture(NowGesture);
            toLowerAngle = FingerMinNum[0] + " " + FingerMinNum[1] + " " + FingerMinNum[2] + " " + FingerMaxNum[3] + " " + FingerMinNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.StretchPinky)
        {
            ShowNowGesture(NowGesture);
            toLowerAngle = FingerMinNum[0] + " " + FingerMinNum[1] + " " + FingerMinNum[2] + " " + FingerMinNum[3] + " " + FingerMaxNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.StretchIndexMiddle)
        {
            // Sets HandGesture to 17 and tints its image, with no glove target.
            HandAnimator.SetInteger("HandGesture", 17);
            ShowNowGesture(NowGesture);
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }

        }
        else if (NowGesture == GestureType.StretchInMidRing)
        {
            HandAnimator.SetInteger("HandGesture", 18);
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }

        }
        else if (NowGesture == GestureType.StretchMidRinPin)
        {
            HandAnimator.SetInteger("HandGesture", 19);
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }
        }
        else if (NowGesture == GestureType.StretchRingPinky)
        {
            HandAnimator.SetInteger("HandGesture", 21);
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 0.1f));
                runOne = false;
            }

        }
        else if (NowGesture == GestureType.StretchFourFingers)
        {

            ShowNowGesture(NowGesture);
            toLowerAngle = FingerMinNum[0] + " " + FingerMaxNum[1] + " " + FingerMaxNum[2] + " " + FingerMaxNum[3] + " " + FingerMaxNum[4];
            isStartToLower = true;
            if (runOne)
            {
                // This announcement and the StretchThumb one keep runOne false for 4 seconds
                // instead of 0.1.
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 4f));
                runOne = false;
            }

        }

        else if (NowGesture == GestureType.StretchThumb)
        {
            ShowNowGesture(NowGesture);
            // Only slot 0 is at maximum.
            toLowerAngle = FingerMaxNum[0] + " " + FingerMinNum[1] + " " + FingerMinNum[2] + " " + FingerMinNum[3] + " " + FingerMinNum[4];
            isStartToLower = true;
            if (runOne)
            {
                StartCoroutine(playvoice("开始训练" + SayName(NowGesture), 4f));
                runOne = false;
            }
        }
    }

    public void AddChapter()
    {
        // Raises state and restarts the index at 0. The running gesture and waittime are
        // untouched, so entry 0 starts when the current 80 seconds end.
        state++;
        NowGestureNum = 0;
    }

    /// <summary>
    /// Advances at most up to the last entry, so Update always finds an entry to start.
    /// </summary>
    public void AddState1()
    {
       
            // With an empty list, Length - 1 is -1, so nothing changes. waittime is untouched, so
            // the advanced entry starts only when the current gesture's time runs out.
            if (NowGestureNum >= NowGestureALL.Length - 1)
            {
              
            }
            else
            {
                NowGestureNum++;
            }
        


    }

    //***********************************************机器人相关***************************************************

    public void back()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Asks the activity to pause Unity through its makePauseUnity method.
        jo.Call("makePauseUnity");
    }
    public void reset()
    {
        // Reloads the named scene, which recreates this component and drops all sequence state.
        Application.LoadLevel("Hand Passivity exercise");
    }
    private void ShowNowGesture(GestureType NowGesture)
    {
        // Assumes All has at least 14 children, each with an Image. A child turns green only when
        // its name equals the gesture's enum name, and every other child is reset to white.
        for (int i = 0; i < 14; i++)
        {
            GameObject child = All.transform.GetChild(i).gameObject;
            if (NowGesture.ToString() == (child.name))
            {
                Image selectedImage = child.GetComponent<Image>();
                selectedImage.color = Color.green;
            }
            else
            {
                Image otherImage = child.GetComponent<Image>();
                otherImage.color = Color.white;
            }
        }

    }

}
