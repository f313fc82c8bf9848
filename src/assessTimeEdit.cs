/*
 * Times each movement of an assessment from live finger data. Every frame, Update reads five
 * absolute angles from PASassesstest and, by AssessAniControll.NowGestureNum, runs the fist,
 * index-stretch or thumb-stretch check. Each check tracks the peak reached so far, and when no new
 * peak appears for more than waittime seconds the movement counts as done. On the next frame
 * InitAndSaveData stores the rounded total time in AllTimeList and signals AssessAniControll.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO.Ports; //引用串口通信类
using System.Timers;
using LitJson;

public class assessTimeEdit : MonoBehaviour
{
    float alltime;
    float completeEndTime;
    float ResultTime;
    string[] fingerAngle;
    float justAngle;
    bool isComplete;
    /// <summary>
    /// Seconds without a new peak that end a movement; this is also the full range of the countdown
    /// slider.
    /// </summary>
    float waittime = 10;
    AssessAniControll assessAniControll;
    PASassesstest pASassesstest;
    float justdisplacement;
    float angle1;
    float angle2;
    float angle3;
    float angle4;
    float angle5;
    float time;
    public Slider CompleteTime;
    Text alltimeText;
    /// <summary>
    /// Holds one rounded whole-second time per finished movement, boxed as float, in the order the
    /// movements finished.
    /// </summary>
    internal System.Collections.ArrayList AllTimeList = new System.Collections.ArrayList();


    void Start()
    {
        assessAniControll = this.GetComponent<AssessAniControll>();
        pASassesstest = transform.GetComponent<PASassesstest>();
        fingerAngle = new string[] { "0", "0", "0", "0", "0" };
        alltimeText = GameObject.Find("result").transform.GetChild(5).GetChild(0).gameObject.GetComponent<Text>();

    }

    void Update()
    {
        // Shows the running total truncated to whole seconds, so 12.9 shows as 12.
        alltimeText.text = ((int)alltime).ToString();
        // Each entry of pASassesstest.fingerAngle must parse as a float, or float.Parse throws and
        // the rest of this frame's Update is skipped.
        angle1 = Mathf.Abs(float.Parse(pASassesstest.fingerAngle[0]));
        angle2 = Mathf.Abs(float.Parse(pASassesstest.fingerAngle[1]));
        angle3 = Mathf.Abs(float.Parse(pASassesstest.fingerAngle[2]));
        angle4 = Mathf.Abs(float.Parse(pASassesstest.fingerAngle[3]));
        angle5 = Mathf.Abs(float.Parse(pASassesstest.fingerAngle[4]));
        switch (assessAniControll.NowGestureNum)
        {
            case 0:
                FistCheck();
                break;
            case 1:
                StretchIndexCheck();
                break;
            case 2:
                StretchThumbCheck();

                break;
            default:
                break;

        }
    }

    void ShowCompleteTime()
    {
        GameObject.Find("Canvas").transform.GetChild(4).gameObject.SetActive(true);
        // Shows the seconds left before completion: after 3.5 still seconds the slider reads 6.5.
        CompleteTime.value = waittime - time;


    }

    void StretchIndexCheck()
    {

        if (isComplete)
        {
            InitAndSaveData();
        }
        else
        {
            alltime = alltime + Time.deltaTime;
            // Only angle2 is watched here. A frame at or below the peak adds to the still time,
            // and a higher angle raises the peak and restarts the count.
            if (angle2 <= justAngle)
            {
                time = time + Time.deltaTime;
                if (time > waittime)
                {
                    isComplete = true;
                }
                ShowCompleteTime();
            }
            if (angle2 > justAngle)
            {
                time = 0;
                justAngle = angle2;
            }
        }
    }

    void InitAndSaveData()
    {
        // Rounds up to two decimals, then rounds to whole seconds: 23.456 becomes 23.46 and then
        // 23.
        ResultTime = Mathf.Round(Mathf.Ceil(alltime * 100) / 100);
        // isAdd tells AssessAniControll to move on. justAngle and justdisplacement are reset, so
        // the next movement is timed from its own peak.
        assessAniControll.isAdd = true;
        time = 0;
        justAngle = 0;
        justdisplacement = 0;
        isComplete = false;
        alltime = 0;
        AllTimeList.Add(ResultTime);
    }

    void StretchThumbCheck()
    {
        if (isComplete)
        {
            InitAndSaveData();
        }
        else
        {
            alltime = alltime + Time.deltaTime;
            if (angle1 <= justAngle)
            {
                time = time + Time.deltaTime;
                if (time > waittime)
                {
                    isComplete = true;
                }
                ShowCompleteTime();
            }
            if (angle1 > justAngle)
            {
                time = 0;
                justAngle = angle1;
            }
        }
    }

    void FistCheck()
    {
        if (isComplete)
        {
            InitAndSaveData();
        }
        else
        {
            alltime = alltime + Time.deltaTime;
            // Counting needs both angle1 and displacement at or below their peaks; if either
            // rises, both peaks take the current values and the count restarts.
            if (angle1 <= justAngle && pASassesstest.displacement <= justdisplacement)
            {
                time = time + Time.deltaTime;
                if (time > waittime)
                {
                    isComplete = true;
                }
                ShowCompleteTime();
            }
            if (angle1 > justAngle || pASassesstest.displacement > justdisplacement)
            {
                justAngle = angle1;
                justdisplacement = pASassesstest.displacement;
                time = 0;
            }
        }
    }

}
