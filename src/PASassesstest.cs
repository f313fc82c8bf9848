/*
 * Drives the on-screen hand model from glove readings supplied by the Android activity. Start
 * reads the configuration and glove mode from the activity and takes configuration entries 10 to
 * 14 as per-finger maximum angles. It picks the right-hand (id "1") or left-hand (id "0") bones,
 * caches the first joints' rest angles and gives AssessAniControll its animator. Each frame until
 * isEnd is set, TheSameAs polls five angle strings and shows them in the result panel that
 * AssessAniControll grades from. It rescales them by the maxima and rotates three joints per
 * finger. Finger order in every array is thumb, index, middle, ring, little.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Xml.XPath;



public class PASassesstest : MonoBehaviour {
	
	int fingNumNow = 0;
	float rotateAngelNow = 0.0f;


	int[] angleTable = new int[180];

	float time;

	float Testtime;

	int angleIndex;
	
	int[] bendSamples = new int[]{20, 31, 37, 43, 55, 58, 62, 65, 67, 70, 83, 93, 103, 109, 119, 126, 137, 142, 145, 148, 151, 156, 160, 165, 170, 172, 174, 179, 177, 174, 171, 168, 163, 158, 151, 141, 130, 116, 105, 94, 84, 73, 62, 51, 38, 21, 13, 30, 58, 83, 105, 126, 141, 148, 159, 164, 169, 172, 175, 172, 169, 163, 157, 146, 136, 119, 100, 84, 70, 59, 50, 45, 39, 32, 25, 21, 19, 14, 19, 16, 13, 31, 45, 34, 16, 13, 38, 52, 43, 25, 13, 31, 42, 58, 71, 84, 94, 100, 106, 114, 123, 130, 138, 145, 149, 152, 155, 158, 163, 166, 163, 161, 158};
	
	int[] fingnum = new int[]{1, 1 , 1, 1, 1, 1, 1, 1, 1, 1};
	int[] countfinger = new int[]{1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2};
	int[] countfingerangel = new int[]{0, 0 , 10, 10, 20, 20, 30, 30, 40, 40, 50, 50, 60, 60, 70, 70, 80, 80, 90, 90, 100, 100, 110, 110, 120, 120, 130, 130, 140, 140, 150, 150, 160, 160, 170, 170, 180, 180};
	int[] rotateAngel = new int[]{0, 20, 40, 60, 80, 100, 120, 140, 160, 180};


	//记录手指与手掌的夹角

	GameObject thumb1;
	GameObject index1;
	GameObject middle1;
	GameObject pink1;
	GameObject ring1;


	GameObject thumb2;
	GameObject index2;
	GameObject middle2;
	GameObject pink2;
	GameObject ring2;


	GameObject thumb3;
	GameObject index3;
	GameObject middle3;
	GameObject pink3;
	GameObject ring3;

	/// <summary>
	/// Rest rotation of each first joint, captured once in Start so TheSameAs can keep x and y
	/// fixed and blend z from it.
	/// </summary>
	float index1x;
	float index1y;
	float index1z;

	float middle1x;
	float middle1y;
	float middle1z;

	float ring1x;
	float ring1y;
	float ring1z;

	float pink1x;
	float pink1y;
	float pink1z;

	float thumb1x;
	float thumb1y;
	float thumb1z;

	int i = 0;

	public Text[] finger;

	PictureControl picContro;
	
	
	int state = 1;
	
	Animator robotAnimator;
	/// <summary>
	/// Checked by Update; while true the hand is neither polled nor posed.
	/// </summary>
	public bool isEnd = false;
	public int isEndNum = 0;

	bool connectAndroid = false;

	public ArrayList resultAngel = new ArrayList();  // 记录每个指关节开合的角度程度

	/// <summary>
	/// Replaced every frame by TheSameAs with the activity's readings.
	/// </summary>
	internal string[] fingerAngle = new string[] {"180", "180", "180", "180", "180"};    // 获取对应角度

	/// <summary>
	/// Start replaces these with configuration entries 10 to 14; both TheSameAs and
	/// AssessAniControll.SavaDate divide by them.
	/// </summary>
	internal string[] FingerMaxNum = new string[] {"180",  "180", "180", "180", "180"};

	/// <summary>
	/// Mean of the raw readings for the four non-thumb fingers, refreshed every frame by TheSameAs.
	/// </summary>
	internal float displacement;  // 记录camera平移

	AssessAniControll assessAniControll;

	string[] FingerAllInitNum;
	
	/// <summary>
	/// "1" selects right-hand bones and "0" left; any other value leaves the bones and the animator
	/// unassigned.
	/// </summary>
	private string HandID = "1";
	
	string ReceiveHandAndGloveNum;
	
	string GloveID;


	void Start () 
	{
		assessAniControll = GetComponent<AssessAniControll> ();

		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");  
		// The config array needs at least 15 entries, or the FingerMaxNum line below throws.
		FingerAllInitNum = jo.Call<string[]>("getConfigArray");

		FingerMaxNum = new string[]{FingerAllInitNum[10],FingerAllInitNum[11],FingerAllInitNum[12],FingerAllInitNum[13],FingerAllInitNum[14]};

		ReceiveHandAndGloveNum = jo.Call<string>("getGloveMode");
		
		// The glove mode must hold at least two space-separated parts, hand id first and glove id
		// second; with no space, sArray[1] throws.
		string[] sArray = ReceiveHandAndGloveNum.Split (' ');
		
		HandID = sArray [0];
		
		GloveID = sArray [1];

		

		if (HandID == "1") {

			GameObject.Find("HandChoose").transform.GetChild(1).gameObject.SetActive(true);
			GameObject.Find("ExampleHandChoose").transform.GetChild(1).gameObject.SetActive(true);

			thumb1 = GameObject.Find ("thumb1_r1");
			thumb2 = GameObject.Find ("thumb2_r1");
			thumb3 = GameObject.Find ("thumb3_r1");

			index1 = GameObject.Find ("index1_r1");
			index2 = GameObject.Find ("index2_r1");
			index3 = GameObject.Find ("index3_r1");

			middle1 = GameObject.Find ("middle1_r1");
			middle2 = GameObject.Find ("middle2_r1");
			middle3 = GameObject.Find ("middle3_r1");

			// pink1 to pink3 are bound to objects numbered 2 to 4 in their names, unlike the other
			// fingers' 1 to 3.
			pink1 = GameObject.Find ("pinky2_r1");
			pink2 = GameObject.Find ("pinky3_r1");
			pink3 = GameObject.Find ("pinky4_r1");

			ring1 = GameObject.Find ("ring1_r1");
			ring2 = GameObject.Find ("ring2_r1");
			ring3 = GameObject.Find ("ring3_r1");

			thumb1x = thumb1.transform.localEulerAngles.x;
			thumb1y = thumb1.transform.localEulerAngles.y;
			thumb1z = thumb1.transform.localEulerAngles.z;

			index1x = index1.transform.localEulerAngles.x;
			index1y = index1.transform.localEulerAngles.y;
			index1z = index1.transform.localEulerAngles.z;

			middle1x = middle1.transform.localEulerAngles.x;
			middle1y = middle1.transform.localEulerAngles.y;
			middle1z = middle1.transform.localEulerAngles.z;
			
			ring1x = ring1.transform.localEulerAngles.x;
			ring1y = ring1.transform.localEulerAngles.y;
			ring1z = ring1.transform.localEulerAngles.z;
			
			pink1x = pink1.transform.localEulerAngles.x;
			pink1y = pink1.transform.localEulerAngles.y;
			pink1z = pink1.transform.localEulerAngles.z;

			// Gives AssessAniControll the animator that its CheckGesture drives.
			assessAniControll.HandAnimator = GameObject.Find ("hand_r").GetComponent<Animator>();

		} 
		else if (HandID == "0") {

			GameObject.Find("HandChoose").transform.GetChild(0).gameObject.SetActive(true);
			GameObject.Find("ExampleHandChoose").transform.GetChild(0).gameObject.SetActive(true);

			thumb1 = GameObject.Find ("thumb1_l1");
			thumb2 = GameObject.Find ("thumb2_l1");
			thumb3 = GameObject.Find ("thumb3_l1");
			
			index1 = GameObject.Find ("index1_l1");
			index2 = GameObject.Find ("index2_l1");
			index3 = GameObject.Find ("index3_l1");
			
			middle1 = GameObject.Find ("middle1_l1");
			middle2 = GameObject.Find ("middle2_l1");
			middle3 = GameObject.Find ("middle3_l1");
			
			pink1 = GameObject.Find ("pinky2_l1");
			pink2 = GameObject.Find ("pinky3_l1");
			pink3 = GameObject.Find ("pinky4_l1");
			
			ring1 = GameObject.Find ("ring1_l1");
			ring2 = GameObject.Find ("ring2_l1");
			ring3 = GameObject.Find ("ring3_l1");
			
			thumb1x = thumb1.transform.localEulerAngles.x;
			thumb1y = thumb1.transform.localEulerAngles.y;
			thumb1z = thumb1.transform.localEulerAngles.z;
			
			index1x = index1.transform.localEulerAngles.x;
			index1y = index1.transform.localEulerAngles.y;
			index1z = index1.transform.localEulerAngles.z;
			
			middle1x = middle1.transform.localEulerAngles.x;
			middle1y = middle1.transform.localEulerAngles.y;
			middle1z = middle1.transform.localEulerAngles.z;
			
			ring1x = ring1.transform.localEulerAngles.x;
			ring1y = ring1.transform.localEulerAngles.y;
			ring1z = ring1.transform.localEulerAngles.z;
			
			pink1x = pink1.transform.localEulerAngles.x;
			pink1y = pink1.transform.localEulerAngles.y;
			pink1z = pink1.transform.localEulerAngles.z;
			
			assessAniControll.HandAnimator = GameObject.Find ("hand_l").GetComponent<Animator>();
		}

		picContro = gameObject.GetComponent<PictureControl>();

	}
	
	void Update () 
	{
		if (!isEnd)
		{
			TheSameAs();
		}
	}


	void TheSameAs()
	{
		Testtime+=Time.deltaTime;
		
		try
		{
			
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
			
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");  
			
			// At least five numeric strings are expected; fewer make the indexing below throw, and
			// a non-number makes float.Parse throw.
			fingerAngle = jo.Call<string[]>("getFingerArray");
			
		}
		catch(Exception)
		{
			// Used when the activity call throws, so the model still gets a pose: thumb and index
			// 0, middle 150, ring 30, little 0.
			fingerAngle = new string[]{"0", "0", "150", "30", "0"};
			
		}


		// Only the magnitude of each reading drives the pose.
		float angle1 = Mathf.Abs(float.Parse(fingerAngle[0]));

		float angle2 = Mathf.Abs(float.Parse(fingerAngle[1]));
		
		float angle3 = Mathf.Abs(float.Parse(fingerAngle[2]));
		
		float angle4 = Mathf.Abs(float.Parse(fingerAngle[3]));
		
		float angle5 = Mathf.Abs(float.Parse(fingerAngle[4]));

		// Rescales so that the configured maximum maps to 180. Example: a reading of 90 with a
		// maximum of 120 gives 90 / (120 / 180) = 135. A maximum of 0 gives infinity, or NaN for a
		// zero reading.
		angle1 = (angle1) / (float.Parse(FingerMaxNum[0]) / 180);  // 归一化
		angle2 = (angle2) / (float.Parse(FingerMaxNum[1]) / 180);
		angle3 = (angle3) / (float.Parse(FingerMaxNum[2]) / 180);
		angle4 = (angle4) / (float.Parse(FingerMaxNum[3]) / 180);
		angle5 = (angle5) / (float.Parse(FingerMaxNum[4]) / 180);
		
		// Uses the signed, unscaled readings. With the fallback values 0, 150, 30 and 0 for
		// entries 1 to 4, the result is 45.
		displacement = (float.Parse(fingerAngle[1]) + float.Parse(fingerAngle[2]) + float.Parse(fingerAngle[3]) + float.Parse(fingerAngle[4])) / 4;  // 求得平均值

		// Writes raw readings into the live result panel only while the summary is hidden;
		// AssessAniControll.SavaDate parses these texts to grade a step.
		if (!assessAniControll.isshowresult) {
			GameObject resultObject = GameObject.Find("result");
			for(int i = 0;i < 5;i++)
			{
				Text AngleText = resultObject.transform.GetChild(i).GetChild(0).GetComponent<Text>();
				
				AngleText.text = fingerAngle[i];
				
			}
		}


		// Mathf.Lerp clamps its factor to 1, so after the first second of play each first joint
		// sits at its target; before that it blends from the rest angle. The thumb's first joint
		// adds an offset to its rest z instead of replacing it.
		thumb1.transform.localEulerAngles = new Vector3(thumb1x,
		                                                       thumb1y,
		                                                       thumb1z + Mathf.Lerp(0, 0.005f * angle1, Time.time));
		
		thumb2.transform.localEulerAngles = new Vector3(0.00f + 0.13f * angle1,
														-0.00f - 0.15f * angle1,
														0.00f + 0.08f * angle1);
		
		thumb3.transform.localEulerAngles = new Vector3(0,
														0,
														0.0f + 0.4f * angle1);
		
		
		// Example: a scaled index angle of 135 gives index1 z 67.5 once the blend is done, index2
		// z 54 and index3 z 27.
		index1.transform.localEulerAngles = new Vector3(index1x, 
														index1y, 
														Mathf.Lerp(index1z, 0.5f * angle2, Time.time));
		
		index2.transform.localEulerAngles = new Vector3(0,
														0,
														0.0f + 0.4f * angle2);
		
		index3.transform.localEulerAngles = new Vector3(0,
														0,
														0.0f + 0.2f * angle2);
		
		
		middle1.transform.localEulerAngles = new Vector3(middle1x,
		                                                 middle1y,
		                                                 Mathf.Lerp(middle1z, 0.5f * angle3, Time.time / 1));
		
		middle2.transform.localEulerAngles = new Vector3(0,
		                                                 0,
		                                                 0.0f + 0.4f * angle3);
		
		middle3.transform.localEulerAngles = new Vector3(0,
		                                                 0,
		                                                 0.0f + 0.2f * angle3);
		
		
		ring1.transform.localEulerAngles = new Vector3(ring1x,
													   ring1y,
													   Mathf.Lerp(ring1z, 0.5f * angle4, Time.time  / 1));
		
		ring2.transform.localEulerAngles = new Vector3(0,
													   0,
													   0.0f + 0.4f * angle4);
		
		ring3.transform.localEulerAngles = new Vector3(0,
													   0,
													   0.0f + 0.2f * angle4);
		

		// The little finger's first joint is also tilted 5 degrees below its rest x.
		pink1.transform.localEulerAngles = new Vector3(pink1x - 5.0f,
		                                               pink1y,
		                                               Mathf.Lerp(pink1z, 0.5f * angle5, Time.time  / 1));
		
		pink2.transform.localEulerAngles = new Vector3(0,
		                                               0,
		                                               0.0f + 0.4f * angle5);
		
		pink3.transform.localEulerAngles = new Vector3(0,
		                                               0,
		                                               0.0f + 0.2f * angle5);

	}

	/// <summary>
	/// Asks the current Android activity to run makePauseUnity.
	/// </summary>
	public void back()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("makePauseUnity");
	}
	
	public void reset()
	{
		Application.LoadLevel ("Hand Assess");
	}
	
}
