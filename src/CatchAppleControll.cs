/*
 * Runs the apple-catching round. Each frame while isPlaying, it reads finger angles from the
 * Android activity and walks Girl to the apple at nextAppleIndex under AppleAll. It then asks for
 * one of five randomly chosen hand gestures. When the angles meet that gesture's threshold,
 * CatchComplete scores the catch and flips the state to Catching, which carries the apple toward
 * zhulouleft or zhulouright and waits for a flat palm before the next apple. CatchUIClick shares
 * Endtime, Grade, CatchAppleNum and isPlaying with this class, and this class tells it to show
 * results once every child of AppleAll is caught.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class CatchAppleControll : MonoBehaviour
{
    /// <summary>
    /// Dontcatch covers walking to an apple and waiting for the gesture; Catching covers the
    /// apple's flight after a successful gesture until the palm is flat again.
    /// </summary>
    public CatchState catchstate;
    /// <summary>
    /// Signed mean of finger entries 1 to 4, refreshed by checkHand each frame; only the Fist test
    /// reads it.
    /// </summary>
    private float displacement;
    public GameObject Girl;
    public GameObject zhulouleft;
    public GameObject zhulouright;
    private GameObject shootingapple;
    public Text Tip;
    public Text TipOther;
    /// <summary>
    /// False while Girl is still walking to the current apple; set true once she arrives and a
    /// gesture is drawn, and reset only after the caught apple lands and the palm is flattened.
    /// </summary>
    private bool isSelect = false;
    private GameObject Canvas;
    /// <summary>
    /// Set every frame by CatchUIClick: true in its Playing state, false in ResultUI; while false
    /// nothing in Update runs, the Endtime countdown included.
    /// </summary>
    public bool isPlaying;
    /// <summary>
    /// Index of the next child of AppleAll to fetch, so apples are taken in hierarchy order; only
    /// CatchComplete advances it.
    /// </summary>
    private int nextAppleIndex;
    private GameObject shining;
    private Animator grilAction;
    /// <summary>
    /// Starts at 100 and gains 100 per catch, so three catches give 400; CatchUIClick displays it
    /// and its Back method sends it to the Android activity.
    /// </summary>
    public int Grade = 100;
    public int CatchAppleNum = 0;
    /// <summary>
    /// Seconds left in the round; CatchUIClick ends the round once it drops below zero.
    /// </summary>
    public float Endtime = 10;
    /// <summary>
    /// Seconds spent in the Catching state; zeroed every frame in Dontcatch so each catch restarts
    /// the 0.8 s hold.
    /// </summary>
    private float appledroptime;
    private CatchUIClick catchUI;
    private GameObject AppleAll;
    private GameObject MainCamera;
    /// <summary>
    /// The only gestures Update ever asks for, indexed by randomGesture.
    /// </summary>
    private GestureType[] TrainAction;
    public float angle1;
    public float angle2;
    public float angle3;
    public float angle4;
    public float angle5;
    private string[] fingerAngle = new string[5];
    private int randomGesture;
    private Animator GirlCatchAnimation;
    /// <summary>
    /// Lerp fraction per frame for the flying apple: each frame covers 5% of the remaining gap, so
    /// a gap of 10 becomes 9.5, then 9.025, shrinking geometrically rather than landing exactly.
    /// </summary>
    private float speed = 0.05f;
    private string ReceiveHandAndGloveNum;
    private string HandID = "1";
    private string GloveID = "0";
    /// <summary>
    /// Animator "Action" value played on a catch, chosen from HandID in Start; stays 0 if HandID is
    /// neither "0" nor "1".
    /// </summary>
    private int LeftOrRight;
    private Vector3 TargetPositon;
    public enum CatchState
    {
        Dontcatch,
        Catching,
    }
    void Start()
    {
        catchstate = CatchState.Dontcatch;
        shining = GameObject.Find("shining");
        grilAction = Girl.GetComponent<Animator>();
        catchUI = transform.GetComponent<CatchUIClick>();
        AppleAll = GameObject.Find("AppleAll");
        MainCamera = GameObject.Find("Main Camera");
        // Five entries, so Random.Range(0, TrainAction.Length) in selectApple yields 0 to 4.
        TrainAction = new GestureType[5] { GestureType.Fist, GestureType.ThumbIndex, GestureType.ThumbMiddle, GestureType.ThumbRing, GestureType.ThumbPinky };
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jobj = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        // The reply is split on single spaces into hand ID then glove ID, so it must hold at least
        // two tokens for the [1] index below.
        ReceiveHandAndGloveNum = jobj.Call<string>("getGloveMode");
        string[] HandAndGloveNum1 = ReceiveHandAndGloveNum.Split(' ');
        HandID = HandAndGloveNum1[0];
        GloveID = HandAndGloveNum1[1];
        // HandID also decides which side of the apple Girl stops on in selectApple.
        if (HandID == "1")
        {
            LeftOrRight = 3;
        }
        else if (HandID == "0")
        {
            LeftOrRight = 2;
        }

    }

    void Update()
    {
        if (isPlaying)
        {
            // Counts down only while isPlaying, in scaled time, so both the result screen and a
            // timeScale of 0 freeze it.
            Endtime -= Time.deltaTime;

            // Angles are refreshed before the state switch so the gesture and flat-palm tests
            // below see this frame's reading.
            checkHand();

            switch (catchstate)
            {
                case CatchState.Dontcatch:
                    appledroptime = 0;
                    if (!isSelect)
                    {
                        // Called every frame until Girl reaches the apple; each call moves her one
                        // lerp step.
                        selectApple();
                    }
                    else
                    {
                        // Re-checked every frame; the first frame the angles pass, CatchComplete
                        // switches the state to Catching.
                        ShowTipGesture(TrainAction[randomGesture]);
                    }
                    break;
                case CatchState.Catching:
                    appledroptime += Time.deltaTime;
                    // shining follows the apple while it flies.
                    shining.transform.position = shootingapple.transform.position;
                    grilAction.SetInteger("Action", 0);
                    // Rewritten every Catching frame; once the apple lands without a flat palm,
                    // the branch below overwrites it in the same frame.
                    TipOther.text = "                                 哇，恭喜你     抓到了一个苹果";
                    Tip.text = string.Empty;
                    // The apple stays put for the first 0.8 s after the catch, then starts moving.
                    if (appledroptime > 0.8f)
                    {
                        // Apples with x below 301 go toward zhulouright and the rest toward
                        // zhulouleft; each target uses that object's x and z, with y fixed at 2.3.
                        if (shootingapple.transform.position.x < 301f)
                        {
                            shootingapple.transform.position = new Vector3(Mathf.Lerp(shootingapple.transform.position.x, zhulouright.transform.position.x, speed), Mathf.Lerp(shootingapple.transform.position.y, 2.3f, speed), Mathf.Lerp(shootingapple.transform.position.z, zhulouright.transform.position.z, speed));
                        }
                        else
                        {
                            shootingapple.transform.position = new Vector3(Mathf.Lerp(shootingapple.transform.position.x, zhulouleft.transform.position.x, speed), Mathf.Lerp(shootingapple.transform.position.y, 2.3f, speed), Mathf.Lerp(shootingapple.transform.position.z, zhulouleft.transform.position.z, speed));
                        }
                    }

                    // Landing counts within 0.1 of either target point; this check also runs
                    // during the 0.8 s hold.
                    if (Vector3.Distance(shootingapple.transform.position, new Vector3(zhulouleft.transform.position.x, 2.3f, zhulouleft.transform.position.z)) < 0.1f
                        || Vector3.Distance(shootingapple.transform.position, new Vector3(zhulouright.transform.position.x, 2.3f, zhulouright.transform.position.z)) < 0.1f)
                    {
                        // The next apple starts only once fingers 2 to 4 each read under 50; until
                        // then the apple sits at the target and the flatten-palm tip stays up.
                        if (angle2 < 50f && angle3 < 50f && angle4 < 50f)
                        {
                            isSelect = false;
                            catchstate = CatchState.Dontcatch;
                        }
                        else
                        {
                            TipOther.text = "请先将您的手掌伸平";
                            Tip.text = string.Empty;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }

    void selectApple()
    {
        // Must not run with nextAppleIndex at or past childCount; CatchComplete switches to the
        // result screen when the last apple is taken.
        shootingapple = AppleAll.transform.GetChild(nextAppleIndex).gameObject;
        // Runs every frame while walking, so the highlight and Girl's facing follow the apple's
        // current position.
        shining.transform.position = shootingapple.transform.position;

        // Girl faces -90 or 90 about y depending on whether the apple lies left or right of her in
        // x.
        if (shootingapple.transform.position.x < Girl.transform.position.x)
        {
            Girl.transform.localEulerAngles = new Vector3(0, -90, 0);
        }
        else
        {
            Girl.transform.localEulerAngles = new Vector3(0, 90, 0);

        }
        grilAction.SetInteger("Action", 1);

        // HandID "0" stops Girl 2 units past the apple in +x, any other value 2 units short in -x;
        // her z is pinned to 277 every frame.
        if (HandID == "0")
        {
            // Covers 10% of the x gap per frame: from x 0 toward a target of 12, Girl moves to
            // 1.2, then 2.28, and so on.
            Girl.transform.position = new Vector3(Mathf.Lerp(Girl.transform.position.x, shootingapple.transform.position.x + 2, 0.1f), Girl.transform.position.y, 277);
            // Arrival needs either the x gap under 0.1 or the apple's z within 0.1 of Girl's
            // pinned z, so an apple whose z is that close to 277 counts as reached on the first
            // frame.
            if (Mathf.Abs(Girl.transform.position.x - (shootingapple.transform.position.x + 2)) < 0.1f || Mathf.Abs(Girl.transform.position.z - shootingapple.transform.position.z) < 0.1f)
            {
                // Turns Girl toward the camera at her own height, so she rotates only about y.
                Girl.transform.LookAt(new Vector3(MainCamera.transform.position.x, Girl.transform.position.y, MainCamera.transform.position.z));
                grilAction.SetInteger("Action", 0);
                // The int overload of Random.Range excludes the upper bound, giving a valid
                // TrainAction index.
                randomGesture = UnityEngine.Random.Range(0, TrainAction.Length);
                isSelect = true;
            }
        }
        else
        {
            Girl.transform.position = new Vector3(Mathf.Lerp(Girl.transform.position.x, shootingapple.transform.position.x - 2, 0.1f), Girl.transform.position.y, 277);
            if (Mathf.Abs(Girl.transform.position.x - (shootingapple.transform.position.x - 2)) < 0.1f || Mathf.Abs(Girl.transform.position.z - shootingapple.transform.position.z) < 0.1f)
            {
                Girl.transform.LookAt(new Vector3(MainCamera.transform.position.x, Girl.transform.position.y, MainCamera.transform.position.z));
                grilAction.SetInteger("Action", 0);
                randomGesture = UnityEngine.Random.Range(0, TrainAction.Length);
                isSelect = true;
            }
        }
    }

    void checkHand()
    {
        try
        {
            AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jobj = jclass.GetStatic<AndroidJavaObject>("currentActivity");
            // Called every frame; any exception from the Java call, for instance when not running
            // on Android, falls back to the five zeros below.
            fingerAngle = jobj.Call<string[]>("getFingerArray");
        }
        catch (Exception)
        {
            // All-zero angles pass no gesture test but do satisfy the flat-palm check in Update;
            // the W key still completes the trained gestures.
            fingerAngle = new string[] { "0", "0", "0", "0", "0" };
        }

        // float.Parse throws on non-numeric text, and the indexing on an array under five
        // entries, which would stop this Update.
        angle1 = Mathf.Abs(float.Parse(fingerAngle[0]));
        angle2 = Mathf.Abs(float.Parse(fingerAngle[1]));
        angle3 = Mathf.Abs(float.Parse(fingerAngle[2]));
        angle4 = Mathf.Abs(float.Parse(fingerAngle[3]));
        angle5 = Mathf.Abs(float.Parse(fingerAngle[4]));
        // Unlike the angle fields, this averages the signed values of entries 1 to 4 without Abs:
        // readings 120, 110, 90 and 80 give 100, which just meets the Fist threshold, while
        // negative readings pull the mean down.
        displacement = (float.Parse(fingerAngle[1]) + float.Parse(fingerAngle[2]) + float.Parse(fingerAngle[3]) + float.Parse(fingerAngle[4])) / 4f;

    }


    /// <summary>
    /// Tests the current reading against one gesture each frame. If it passes, CatchComplete runs;
    /// for the five trained gestures, pressing W on this frame also counts as a pass. Otherwise Tip
    /// names the gesture and TipOther asks for it. Update passes only TrainAction entries, so the
    /// stretch cases and the empty ones are reached only if that array changes.
    /// </summary>
    void ShowTipGesture(GestureType nowGesture)
    {
        switch (nowGesture)
        {
            case GestureType.NoGesture:

                break;
            case GestureType.Normal:

                break;
            case GestureType.Fist:
                // Fist uses the mean bend of the four fingers rather than each finger on its own.
                if (displacement >= 100f || Input.GetKeyDown(KeyCode.W))
                {
                    CatchComplete();
                }
                else
                {
                    Tip.text = "握拳";
                    TipOther.text = "请完成指定动作";
                }
                break;
            case GestureType.ThumbIndex:
                // Thumb-to-finger gestures need the thumb above 60 and the named finger above 70;
                // GetKeyDown is true only on the frame W goes down.
                if ((angle1 > 60f && angle2 > 70f) || Input.GetKeyDown(KeyCode.W))
                {
                    CatchComplete();
                }
                else
                {
                    Tip.text = "对食指";
                    TipOther.text = "请完成指定动作";
                }
                break;
            case GestureType.ThumbMiddle:
                if ((angle1 > 60f && angle3 > 70f) || Input.GetKeyDown(KeyCode.W))
                {
                    CatchComplete();
                }
                else
                {
                    Tip.text = "对中指";
                    TipOther.text = "请完成指定动作";
                }
                break;
            case GestureType.ThumbPalm:

                break;
            case GestureType.ThumbRing:
                if ((angle1 > 60f && angle4 > 70f) || Input.GetKeyDown(KeyCode.W))
                {
                    CatchComplete();
                }
                else
                {
                    Tip.text = "对无名指";
                    TipOther.text = "请完成指定动作";
                }

                break;
            case GestureType.ThumbPinky:
                if ((angle1 > 60f && angle5 > 70f) || Input.GetKeyDown(KeyCode.W))
                {
                    CatchComplete();
                }
                else
                {
                    Tip.text = "对小拇指";
                    TipOther.text = "请完成指定动作";
                }
                break;
            case GestureType.ThreeFingersGrab:

                break;
            case GestureType.FiveFingersGrab:

                break;
            case GestureType.FourFingersAdduct:

                break;
            case GestureType.FiveFingersAdduct:

                break;
            case GestureType.SphericalGrab:

                break;
            case GestureType.CylindricalGrab:

                break;
            case GestureType.FiveFingersStretch:

                break;
            case GestureType.StretchIndex:
                // Stretch cases update Tip only, so TipOther keeps its previous text, and they
                // have no W shortcut.
                if (angle2 > 140f)
                {
                    CatchComplete();
                }
                else
                {
                    Tip.text = "伸食指";
                }
                break;
            case GestureType.StretchIndexMiddle:

                break;
            case GestureType.StretchInMidRing:

                break;
            case GestureType.StretchPinky:
                if (angle5 > 140f)
                {
                    CatchComplete();
                }
                else
                {
                    Tip.text = "伸小指";
                }
                break;
            case GestureType.StretchRingPinky:

                break;
            case GestureType.StretchMidRinPin:

                break;
            case GestureType.StretchFourFingers:

                break;
            case GestureType.NearJointsBending:

                break;
            case GestureType.FarJointsBending:

                break;
            case GestureType.StretchThumb:
                // The thumb threshold is 100, lower than the 140 used for the other stretched
                // fingers.
                if (angle1 > 100f)
                {
                    CatchComplete();
                }
                else
                {
                    Tip.text = "伸大拇指";
                }
                break;
            case GestureType.StretchMiddle:
                if (angle3 > 140f)
                {
                    CatchComplete();
                }
                else
                {
                    Tip.text = "伸中指";
                }
                break;
            case GestureType.StretchRing:
                if (angle4 > 140f)
                {
                    CatchComplete();
                }
                else
                {
                    Tip.text = "伸无名指";
                }
                break;
            default:
                break;

        }
    }


    /// <summary>
    /// Runs once per successful gesture, from Dontcatch with isSelect already true. isSelect stays
    /// true through Catching, so no new gesture is drawn until Update resets it after landing.
    /// </summary>
    void CatchComplete()
    {
        // The sound object is destroyed by waittime after 1 s.
        GameObject voice = Instantiate(Resources.Load("GetApple")) as GameObject;
        StartCoroutine(waittime(voice, 1f));
        CatchAppleNum++;
        // Plays the catch animation chosen by HandID; the Catching branch sets Action back to 0 on
        // its next frame.
        grilAction.SetInteger("Action", LeftOrRight);
        nextAppleIndex++;

        // With six children under AppleAll, for example, the sixth catch makes nextAppleIndex 6
        // and hands over to ResultUI, which then clears isPlaying.
        if (nextAppleIndex >= AppleAll.transform.childCount)
        {
            catchUI.catchUIstate = CatchUIClick.CatchUIState.ResultUI;
        }
        Grade += 100;
        // The Catching branch starts on the next Update, which also shows the congratulation tip.
        catchstate = CatchState.Catching;
    }

    /// <summary>
    /// Removes a spawned sound object after waittime seconds of scaled time, so a timeScale of 0
    /// holds it.
    /// </summary>
    IEnumerator waittime(GameObject voice, float waittime)
    {
        yield return new WaitForSeconds(waittime);
        Destroy(voice);
    }
}
