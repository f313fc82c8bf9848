/*
 * Runs a chaptered hand exercise. Each frame Update shows the chapter number and lets the A key
 * move to the next chapter. CheckState then rebuilds that chapter's gesture list and picks the
 * gesture at NowGestureNum. CheckGesture writes that gesture's label to the Tip text and sets the
 * Animator integer HandGesture to the gesture's code; for the fist and thumb-to-finger gestures it
 * also stores a five-entry angle array. The sendToLowerComputer coroutine logs that array once per
 * gesture: sendEnd is cleared after each log and set again only by AddState1 when it advances.
 * state and NowGestureNum are the shared position, and AddChapter and AddState1 move them from UI
 * events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class handExercise : MonoBehaviour {
    /// <summary>
    /// Label on the object named Tip; shows the current gesture name or the end-of-chapter prompt.
    /// </summary>
    private Text NowGestureString;
    /// <summary>
    /// Label on the object named TipState; rewritten every frame with the chapter number.
    /// </summary>
    private Text NowGestureStateString;
    private string NowGestureStringtext;
    /// <summary>
    /// Gesture taken from NowGestureALL[NowGestureNum] by CheckState and read by CheckGesture.
    /// </summary>
    private GestureType NowGesture;
    /// <summary>
    /// Current chapter, handled as 1 to 5 by CheckState; it starts at chapter 2, and values above 5
    /// match no case, so nothing is updated for them.
    /// </summary>
    private int state = 2;
    private Animator HandAnimator;
    /// <summary>
    /// Gesture list of the current chapter, rebuilt every frame by CheckState, with lengths 7, 8,
    /// 10 and 4 for chapters 1 to 4.
    /// </summary>
    private GestureType[] NowGestureALL;
    /// <summary>
    /// Position in NowGestureALL; reset to 0 whenever the chapter changes.
    /// </summary>
    private int NowGestureNum;
    private int angle1;
    private int angle2;
    private int angle3;
    private int angle4;
    private int angle5;
    /// <summary>
    /// Gate for the log coroutine: true means the current gesture's array has not been logged yet.
    /// </summary>
    private bool sendEnd = true;
    public GameObject thumb;
    public GameObject index;
    public GameObject middle;
    public GameObject ring;
    public GameObject pinky;
    /// <summary>
    /// Five angle values set by CheckGesture; gestures without an array branch leave it unchanged.
    /// </summary>
    private int[] toLowerAngle;
    void Start () {
		// Update uses all three references found here, so Tip and TipState must exist and be
		// active when Start runs, since GameObject.Find skips inactive objects.
		HandAnimator = GetComponent<Animator>();
        NowGestureString = GameObject.Find("Tip").GetComponent<Text>();
        NowGestureStateString = GameObject.Find("TipState").GetComponent<Text>();
    }
    void Update () {
        NowGestureStateString.text = "第"+state.ToString()+"节";
        // The A key jumps to the next chapter and restarts at its first gesture, the same as
        // AddChapter.
        if (Input.GetKeyDown(KeyCode.A))
        {
            state++;
            NowGestureNum = 0;
        }
        // Runs every frame, so the label and animator parameter always follow state and
        // NowGestureNum.
        CheckState(state);
        // toLowerAngle is assigned only for Fist and the thumb-to-finger gestures, so other
        // gestures send the last array assigned (null before any).
        StartCoroutine(sendToLowerComputer(toLowerAngle));
    }

    /// <summary>
    /// Logs the five angles joined by semicolons, then clears sendEnd, so the copies that Update
    /// starts every frame do nothing until AddState1 sets it again. Nothing runs after the yield.
    /// </summary>
    IEnumerator sendToLowerComputer(int[] toLowerAngle)
    { 
        if (sendEnd)
        {
            Debug.Log(toLowerAngle[0] + ";" + toLowerAngle[1] + ";" + toLowerAngle[2] + ";" + toLowerAngle[3] + ";" + toLowerAngle[4]);
            sendEnd = false;
            Debug.Log(sendEnd);
            yield return 0.00001f;
        }
    }
    /// <summary>
    /// Maps a chapter number to its gesture list. For example, chapter 2 with NowGestureNum 2
    /// selects ThumbIndex. Chapter 5 shows the results instead of a gesture.
    /// </summary>
    void CheckState(int State)
    {
        switch (State)
        {
            case 1:
                NowGestureALL = new GestureType[7] { GestureType.SphericalGrab, GestureType.CylindricalGrab, GestureType.ThreeFingersGrab, GestureType.FiveFingersGrab, GestureType.NearJointsBending, GestureType.FarJointsBending, GestureType.FiveFingersStretch };
                NowGesture = NowGestureALL[NowGestureNum];
                CheckGesture();
                break;
            case 2:
                NowGestureALL = new GestureType[8] { GestureType.Fist, GestureType.Fist, GestureType.ThumbIndex, GestureType.ThumbMiddle, GestureType.ThumbRing, GestureType.ThumbPinky, GestureType.Fist, GestureType.Fist };
                NowGesture = NowGestureALL[NowGestureNum];
                CheckGesture();
                break;
            case 3:
                NowGestureALL = new GestureType[10] { GestureType.ThumbPalm, GestureType.StretchThumb, GestureType.ThumbIndex, GestureType.ThumbMiddle, GestureType.ThumbRing, GestureType.ThumbPinky, GestureType.ThumbPinky, GestureType.ThumbRing, GestureType.ThumbMiddle, GestureType.ThumbIndex };
                NowGesture = NowGestureALL[NowGestureNum];
                CheckGesture();
                break;
            case 4:
                NowGestureALL = new GestureType[4] { GestureType.StretchIndex, GestureType.StretchInMidRing, GestureType.StretchMidRinPin, GestureType.StretchPinky };
                NowGesture = NowGestureALL[NowGestureNum];
                CheckGesture();
                break;
            case 5:
                // Chapter 5 turns on the first eight children of resultUI every frame; resultUI
                // must be active to be found and must have at least eight children, or GetChild
                // throws.
                GameObject resultUI = GameObject.Find("resultUI");
                for (int i = 0; i < 8; i++)
                {
                    resultUI.transform.GetChild(i).gameObject.SetActive(true);
                }
                break;
        }
    }
    /// <summary>
    /// On Space, advances one gesture and hides the objects named Cylinder_catch and ball_catch,
    /// which must be active to be found. It shows the A-key prompt once the index reaches the list
    /// length and returns the updated index.
    /// </summary>
    int AddState()
    {
        if (Input.GetKeyDown(KeyCode.Space)) 
        { 
            NowGestureNum++;
            GameObject catchObject= GameObject.Find("Cylinder_catch");
            catchObject.SetActive(false);
            catchObject = GameObject.Find("ball_catch");
            catchObject.SetActive(false);
            Debug.Log("123");
            if (NowGestureNum>= NowGestureALL.Length)
            {
                NowGestureString.text = "按A键进入下一节";
            }
        }
        return NowGestureNum;    
    }
    /// <summary>
    /// Takes the branch matching NowGesture; each branch sets the Tip label and a HandGesture code
    /// from 1 to 23, except Normal, which sets only the label. A gesture with no branch leaves the
    /// label, the parameter and toLowerAngle as they were.
    /// </summary>
    void CheckGesture()
    {
        if (NowGesture == GestureType.Fist)
        {
            NowGestureString.text = "握拳";
            HandAnimator.SetInteger("HandGesture", 1);
            // Fist sets 180 for all five entries.
            toLowerAngle = new int[5] {180,180,180,180,180};
        }
        else if (NowGesture == GestureType.Normal)
        {

            NowGestureString.text = "无状态";
        }
        else if (NowGesture == GestureType.ThumbIndex)
        {
            NowGestureString.text = "对食指";
            HandAnimator.SetInteger("HandGesture", 2);
             // Thumb-to-finger gestures set 90 at entry 0 and at the entry of the touched finger
             // (1 for index through 4 for pinky), and 0 elsewhere.
             toLowerAngle = new int[5] { 90, 90, 0, 0, 0 };
        }
        else if (NowGesture == GestureType.ThumbMiddle)
        {
            NowGestureString.text = "对中指";
            HandAnimator.SetInteger("HandGesture", 3);
             toLowerAngle = new int[5] { 90 ,0 ,90 ,0, 0 };
        }
        else if (NowGesture == GestureType.ThumbRing)
        {
            NowGestureString.text = "对无名指";
            HandAnimator.SetInteger("HandGesture", 4);
             toLowerAngle = new int[5] {90, 0,0,90 ,0};

        }
        else if (NowGesture == GestureType.ThumbPinky)
        {
            NowGestureString.text = "对小指";
            HandAnimator.SetInteger("HandGesture", 5);
             toLowerAngle = new int[5] {90,0,0,0,90 };

        }
        else if (NowGesture == GestureType.CylindricalGrab)
        {
            NowGestureString.text = "柱状抓握";
            HandAnimator.SetInteger("HandGesture", 6);
            // Shows the object named Cylinder_catch for this grab; AddState hides it again.
            GameObject catchCylinder = GameObject.Find("Cylinder_catch");
            catchCylinder.SetActive(true);

        }
        else if (NowGesture == GestureType.SphericalGrab)
        {
            NowGestureString.text = "球状抓握";
            HandAnimator.SetInteger("HandGesture", 7);
            GameObject catchBall = GameObject.Find("ball_catch");
            catchBall.SetActive(true);


        }
        else if (NowGesture == GestureType.NearJointsBending)
        {
            NowGestureString.text = "近端指间关节屈曲";
            HandAnimator.SetInteger("HandGesture", 8);

        }
        else if (NowGesture == GestureType.FarJointsBending)
        {
            NowGestureString.text = "远端指间关节屈曲";
            HandAnimator.SetInteger("HandGesture", 9);



        }
        else if (NowGesture == GestureType.FiveFingersStretch)
        {
            NowGestureString.text = "五指并拢外展";
            HandAnimator.SetInteger("HandGesture", 10);

        }
        else if (NowGesture == GestureType.FourFingersAdduct)
        {
            NowGestureString.text = "四指并拢";
            HandAnimator.SetInteger("HandGesture", 11);

        }
        else if (NowGesture == GestureType.FiveFingersAdduct)
        {
            NowGestureString.text = "五指并拢";
            HandAnimator.SetInteger("HandGesture", 12);

        }
        else if (NowGesture == GestureType.ThumbPalm)
        {
            NowGestureString.text = "拇指对掌";
            HandAnimator.SetInteger("HandGesture", 13);

        }
        else if (NowGesture == GestureType.ThreeFingersGrab)
        {
            NowGestureString.text = "三指抓握";
            HandAnimator.SetInteger("HandGesture", 14);

        }
        else if (NowGesture == GestureType.FiveFingersGrab)
        {
            NowGestureString.text = "五指抓握";
            HandAnimator.SetInteger("HandGesture", 15);

        }
        else if (NowGesture == GestureType.StretchIndex)
        {
            NowGestureString.text = "伸食指";
            HandAnimator.SetInteger("HandGesture", 16);

        }
        else if (NowGesture == GestureType.StretchIndexMiddle)
        {
            NowGestureString.text = "伸食指中指";
            HandAnimator.SetInteger("HandGesture", 17);

        }
        else if (NowGesture == GestureType.StretchInMidRing)
        {
            NowGestureString.text = "伸食指中指无名指";
            HandAnimator.SetInteger("HandGesture", 18);

        }
        else if (NowGesture == GestureType.StretchMidRinPin)
        {
            NowGestureString.text = "伸中指无名指小指";
            HandAnimator.SetInteger("HandGesture", 19);

        }
        else if (NowGesture == GestureType.StretchPinky)
        {
            NowGestureString.text = "伸小指";
            HandAnimator.SetInteger("HandGesture", 20);

        }
        else if (NowGesture == GestureType.StretchRingPinky)
        {
            NowGestureString.text = "伸无名指小指";
            HandAnimator.SetInteger("HandGesture", 21);

        }
        else if (NowGesture == GestureType.StretchFourFingers)
        {
            NowGestureString.text = "伸四指";
            HandAnimator.SetInteger("HandGesture", 22);

        }
        else if (NowGesture == GestureType.StretchThumb)
        {
            NowGestureString.text = "伸拇指";
            HandAnimator.SetInteger("HandGesture", 23);

        }
    }
    /// <summary>
    /// Moves to the next chapter from a UI event, the same as pressing A.
    /// </summary>
    public void AddChapter()
    {
        state++;
        NowGestureNum = 0;
    }
    /// <summary>
    /// Advances to the next gesture of the chapter and re-arms sendEnd so the new array is logged.
    /// At the last gesture it shows the A-key prompt instead, so the index never passes Length - 1.
    /// Example: in chapter 4, which has 4 gestures, NowGestureNum 3 gives 3 &gt;= 3, so only the
    /// prompt is shown.
    /// </summary>
    public void AddState1()
    {
        Debug.Log("123");
        if (NowGestureNum >= NowGestureALL.Length - 1)
        {
            NowGestureString.text = "按A键进入下一节";
        }

        else
        {
            sendEnd = true;
            NowGestureNum++; 
        }
    }
    /// <summary>
    /// Calls makePauseUnity on the current Android activity through UnityPlayer.currentActivity, so
    /// it works only in an Android player.
    /// </summary>
    public void back()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("makePauseUnity");
    }

    /// <summary>
    /// Reloads the scene named Hand Passivity exercise, which returns every field to its start
    /// value, including state back to 2.
    /// </summary>
    public void reset()
    {
        Application.LoadLevel("Hand Passivity exercise");
    }
}
