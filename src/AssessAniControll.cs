/*
 * Runs a three-step hand assessment in a fixed order: fist, then StretchIndex, then StretchThumb.
 * While a step is active, Update calls CheckGesture every frame to set the gesture label, the hand
 * animator's HandGesture value and the tip text. When isAdd is raised, Update advances
 * NowGestureNum. SavaDate then turns the five angle texts in the result panel, which PASassesstest
 * writes each frame, into a 0–100 grade and appends it to AllData. After the third step the code
 * disables assessTimeEdit, switches the canvas to the summary panel, and refills it each frame
 * from AllData and assessTimeEdit.AllTimeList.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Net.Sockets;
using System.Collections.Generic;


public class AssessAniControll : MonoBehaviour {

	/// <summary>
	/// Found by the name "Tip" in Start; CheckGesture writes the current gesture's name into it
	/// every frame.
	/// </summary>
	private Text NowGestureString;
	public Text TipText;
	private string NowGestureStringtext;
	public GestureType NowGesture;
	/// <summary>
	/// Assigned by PASassesstest.Start from the hand model picked by the hand id; CheckGesture
	/// calls it every frame.
	/// </summary>
	internal Animator HandAnimator;
	
	/// <summary>
	/// Step order of the assessment; positions must match the cases in SavaDate (0 fist, 1 index, 2
	/// thumb).
	/// </summary>
	GestureType[] NowGestureALL;
	/// <summary>
	/// Current step index: 0 to 2 while assessing, 3 once every step is done.
	/// </summary>
	internal int NowGestureNum = 0;
	private int state = 1;
	private float time;
	private float time1;
	
	/// <summary>
	/// Raised to finish the current step; Update clears it on its next run, so each raise advances
	/// exactly one step.
	/// </summary>
	internal bool isAdd = false;

	float waitresult;
	float NowGestureGrade;

	/// <summary>
	/// One rounded grade per finished step, stored as boxed floats in step order.
	/// </summary>
	public ArrayList AllData  = new ArrayList ();

	/// <summary>
	/// Once true it is never cleared here; Update then redraws the summary every frame instead of
	/// checking gestures.
	/// </summary>
	internal bool isshowresult = false ;

	assessTimeEdit AssessTimeEdit;
	/// <summary>
	/// One-based step whose details Showresult displays.
	/// </summary>
	int resultNowGesureNum = 1;

	GameObject resultUI;
	GameObject result;
	GameObject Canvas;
	GameObject SecondCamera;
	/// <summary>
	/// Supplies the per-finger maximum angles that SavaDate divides by.
	/// </summary>
	PASassesstest GetMaxFinger;
	
	// Use this for initialization
	void Start () 
	{
		
		NowGestureString = GameObject.Find ("Tip").GetComponent<Text> ();
		
		NowGestureALL = new GestureType[] {GestureType.Fist, GestureType.StretchIndex, GestureType.StretchThumb };  

		// Both helper components sit on the object named "HandController".
		AssessTimeEdit = GameObject.Find ("HandController").GetComponent<assessTimeEdit> ();

		GetMaxFinger = GameObject.Find ("HandController").GetComponent<PASassesstest> ();

	
		Canvas = GameObject.Find ("Canvas");
		// Children are taken by position, so the canvas must keep the live angle panel at index 2
		// and the summary panel at index 3.
		result = Canvas.transform.GetChild (2).gameObject;
		resultUI = Canvas.transform.GetChild (3).gameObject;

		SecondCamera = GameObject.Find ("Camera");

	}
	
	// Update is called once per frame
	void Update () 
	{

		time+=Time.deltaTime;  // 从游戏开始到当前所用的时间


		if(isAdd)
		{

			// Incremented before SavaDate runs, so SavaDate grades step NowGestureNum - 1, the one
			// just finished.
			NowGestureNum++;

			// On the third completion NowGestureNum goes from 2 to 3, which equals the array
			// length, so the assessment ends.
			if(NowGestureNum >= NowGestureALL.Length)
			{
				time = -100;

				// Holds the index at 3 so the switch in SavaDate selects case 2, the thumb step.
				NowGestureNum = 3;

				// A disabled component gets no more Update calls, so no further time is recorded
				// there.
				AssessTimeEdit.enabled = false;

				isshowresult = true;
				                 
			}


			isAdd = false;

			// Runs after isshowresult is set, so the last grade is in AllData before the summary
			// loop below reads it in this same frame.
			SavaDate();

		}

	
		if(isshowresult)
		{

			// Hides canvas children 1 and 4, the live angle panel and the second camera, then
			// shows the summary panel.
			Canvas.transform.GetChild(1).gameObject.SetActive(false);
			Canvas.transform.GetChild(4).gameObject.SetActive(false);
			result.SetActive(false);
			
			resultUI.SetActive(true);
			SecondCamera.SetActive(false);
			
			// Child 2 of the summary panel holds score rows and child 3 holds time rows. Child 0
			// of each is skipped, so row i+1 shows entry i. AllData needs at least childCount - 1
			// entries, or ArrayList indexing throws.
			for(int i = 0; i < resultUI.transform.GetChild (2).childCount-1; i++)
			{
				
				Text scoreText = resultUI.transform.GetChild(2).GetChild(i+1).GetComponent<Text>();

				scoreText.text = AllData[i]+ "分";

				Text timeText = resultUI.transform.GetChild(3).GetChild(i+1).GetComponent<Text>();
				
				timeText.text = "用时"+AssessTimeEdit.AllTimeList[i] +"秒";
			}

		}
		else
		{
			// Reached only while NowGestureNum is 0 to 2, because reaching 3 also sets
			// isshowresult.
			NowGesture = NowGestureALL [NowGestureNum];
			CheckGesture ();
		}

	}

	/// <summary>
	/// Coroutine that calls the current Android activity's sendToAndroidBreath method with 1, then
	/// ends after one yield.
	/// </summary>
	IEnumerator sendToAndroidBreath(){
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");  
		jo.Call ("sendToAndroidBreath",1);  
		yield return 0;
	}

	/// <summary>
	/// Parses the five angle texts from the result panel and grades the step just finished. Each
	/// finger's score is its angle divided by that finger's maximum, times 100, rounded.
	/// </summary>
	void SavaDate()
	{
		
		float[] fingerAngles = new float[6];
		
		for(int j = 0;j < 5;j++)
		{
			
			Text AngleText = result. transform.GetChild(j).GetChild(0).GetComponent<Text>() ;
			// float.Parse throws if a text is not a number; only elements 0 to 4 are filled.
			fingerAngles[j] = float.Parse(AngleText.text);
			
		}

		switch(NowGestureNum -1)
		{
		case 0:
			// Fist grade is the mean of all five ratios. Example: angles 90, 120, 120, 120, 90
			// with every maximum 180 give 0.5, 0.667, 0.667, 0.667 and 0.5, a mean of 0.6 and a
			// grade of 60. A maximum of 0 yields infinity or NaN.
			NowGestureGrade = Mathf.Round((fingerAngles[0]/int.Parse(GetMaxFinger.FingerMaxNum[0]) + fingerAngles[1]/int.Parse(GetMaxFinger.FingerMaxNum[1])
			                         + fingerAngles[2]/int.Parse(GetMaxFinger.FingerMaxNum[2]) + fingerAngles[3]/int.Parse(GetMaxFinger.FingerMaxNum[3]) + fingerAngles[4]/int.Parse(GetMaxFinger.FingerMaxNum[4]))/5*100);
			AllData.Add(NowGestureGrade);
			break;
			
		case 1:
			// The index step uses only element 1: an angle of 45 over a maximum of 180 gives 25.
			NowGestureGrade = Mathf.Round(fingerAngles[1]/int.Parse(GetMaxFinger.FingerMaxNum[1]) *100);
			AllData.Add(NowGestureGrade);
			break;
			
		case 2:
			// The thumb step uses only element 0.
			NowGestureGrade = Mathf.Round(fingerAngles[0]/int.Parse(GetMaxFinger.FingerMaxNum[0])*100);
			AllData.Add(NowGestureGrade);
			break;
		}
		
	}

	/// <summary>
	/// Only the three gestures in NowGestureALL also set TipText; any other gesture leaves the
	/// previous tip in place. Normal changes only the label, so the animator keeps its last
	/// HandGesture value.
	/// </summary>
	public void CheckGesture()  // 检测手的状态变化
	{
		if (NowGesture == GestureType.Fist) 
		{
			NowGestureString.text = "握拳";
			
			HandAnimator.SetInteger ("HandGesture", 1);
			
			TipText.text = "请将您的手尽量往里弯曲做握拳动作，如图所示";
		}
		else if (NowGesture == GestureType.Normal)   
		{
			NowGestureString.text = "无状态";
			
		}
		else if (NowGesture == GestureType.ThumbIndex)
		{
			NowGestureString.text = "对食指";
			HandAnimator.SetInteger ("HandGesture", 2);
			
		}
		else if (NowGesture == GestureType.ThumbMiddle) 
		{
			NowGestureString.text = "对中指";
			HandAnimator.SetInteger ("HandGesture", 3);
		}
		else if (NowGesture == GestureType.ThumbRing) 
		{
			NowGestureString.text = "对无名指";
			HandAnimator.SetInteger ("HandGesture", 4);
		}
		else if (NowGesture == GestureType.ThumbPinky) 
		{
			NowGestureString.text = "对小指";
			HandAnimator.SetInteger ("HandGesture", 5);
		}
		else if (NowGesture == GestureType.CylindricalGrab) 
		{
			NowGestureString.text = "柱状抓握";
			HandAnimator.SetInteger ("HandGesture", 6);
		}
		else if (NowGesture == GestureType.SphericalGrab) 
		{
			NowGestureString.text = "球状抓握";
			HandAnimator.SetInteger ("HandGesture", 7);
		}
		else if (NowGesture == GestureType.NearJointsBending) 
		{
			NowGestureString.text = "近端指间关节屈曲";
			HandAnimator.SetInteger ("HandGesture", 8);
		}
		else if (NowGesture == GestureType.FarJointsBending) 
		{
			NowGestureString.text = "远端指间关节屈曲";
			HandAnimator.SetInteger ("HandGesture", 9);
		}
		else if (NowGesture == GestureType.FiveFingersStretch) 
		{
			NowGestureString.text = "五指并拢外展";
			HandAnimator.SetInteger ("HandGesture", 10);
		}
		else if (NowGesture == GestureType.FourFingersAdduct) 
		{
			NowGestureString.text = "四指并拢";
			HandAnimator.SetInteger ("HandGesture", 11);
		}
		else if (NowGesture == GestureType.FiveFingersAdduct) 
		{
			NowGestureString.text = "五指并拢";
			HandAnimator.SetInteger ("HandGesture", 12);
		}
		else if (NowGesture == GestureType.ThumbPalm) 
		{
			NowGestureString.text = "拇指对掌";
			HandAnimator.SetInteger ("HandGesture", 13);
		}
		else if (NowGesture == GestureType.ThreeFingersGrab) 
		{
			NowGestureString.text = "三指抓握";
			HandAnimator.SetInteger ("HandGesture", 14);
		}
		else if (NowGesture == GestureType.FiveFingersGrab) 
		{
			NowGestureString.text = "五指抓握";
			HandAnimator.SetInteger ("HandGesture", 15);
		}

		else if (NowGesture == GestureType.StretchIndex) 
		{
			NowGestureString.text = "伸食指";
			HandAnimator.SetInteger ("HandGesture", 16);
			
			TipText.text = "请将您的食指尽力往里弯曲，如图所示";
		}
		else if (NowGesture == GestureType.StretchMiddle) 
		{
			NowGestureString.text = "伸中指";
			HandAnimator.SetInteger ("HandGesture", 17);
		}
		else if (NowGesture == GestureType.StretchRing) 
		{
			NowGestureString.text = "伸无名指";
			HandAnimator.SetInteger ("HandGesture", 18);
		}
		else if (NowGesture == GestureType.StretchPinky) 
		{
			NowGestureString.text = "伸小指";
			HandAnimator.SetInteger ("HandGesture", 19);
		}
		else if (NowGesture == GestureType.StretchIndexMiddle) 
		{
			NowGestureString.text = "伸食指中指";
			// StretchIndexMiddle, StretchInMidRing and StretchMidRinPin reuse the animator values
			// 17, 18 and 19 that StretchMiddle, StretchRing and StretchPinky also set.
			HandAnimator.SetInteger ("HandGesture", 17);
		}
		else if (NowGesture == GestureType.StretchInMidRing) 
		{
			NowGestureString.text = "伸食指中指无名指";
			HandAnimator.SetInteger ("HandGesture", 18);
		}
		else if (NowGesture == GestureType.StretchMidRinPin) 
		{
			NowGestureString.text = "伸中指无名指小指";
			HandAnimator.SetInteger ("HandGesture", 19);
		}
		else if (NowGesture == GestureType.StretchRingPinky) 
		{
			NowGestureString.text = "伸无名指小指";
			HandAnimator.SetInteger ("HandGesture", 21);
		}
		else if (NowGesture == GestureType.StretchFourFingers) 
		{
			NowGestureString.text = "伸四指";
			HandAnimator.SetInteger ("HandGesture", 22);
		}
		else if (NowGesture == GestureType.StretchThumb) 
		{
			NowGestureString.text = "伸拇指";
			HandAnimator.SetInteger ("HandGesture", 23);
			
			TipText.text = "请将您的大拇指尽力往里弯曲，如图所示";
		}

	}

	/// <summary>
	/// Reads AllData entry resultNowGesureNum - 1 as a float[]. It fills children 2 to 6 of the
	/// object named "resultUI" with five of its values and child 7 with that step's time.
	/// </summary>
	void Showresult()  // 展示评估成绩
	{
			float []GradinteEvery = AllData [resultNowGesureNum - 1] as float[] ;

			result.SetActive(false);
			Canvas.transform.GetChild(2).gameObject.SetActive(false);
			SecondCamera.SetActive(false);

			for(int i = 0;i < 5;i++)
			{
				// Looked up by name on each iteration; this local hides the resultUI field.
				GameObject resultUI = GameObject.Find("resultUI");
				resultUI.transform.GetChild(i+2).gameObject.SetActive(true);
				
				GameObject AngleResult = resultUI.transform.GetChild(i+2).GetChild(0).gameObject;
				Text AngleResultText = AngleResult.GetComponent<Text>();
				
				AngleResultText.text = GradinteEvery[i].ToString ();

			}

			Text ResultDateText = GameObject.Find("resultUI").transform.GetChild(7).gameObject.GetComponent<Text>();

			string time = AssessTimeEdit.AllTimeList[resultNowGesureNum - 1].ToString();

			ResultDateText.text = "用时" + time + "秒";
	}

	
	/// <summary>
	/// Asks the current Android activity to run its makePauseUnity method.
	/// </summary>
	public void back()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("makePauseUnity");
	}
	

	/// <summary>
	/// Loads the scene "Hand Passivity exercise", which discards AllData and the step count.
	/// </summary>
	public void reset()
	{
		
		Application.LoadLevel ("Hand Passivity exercise");
	}

	
}
