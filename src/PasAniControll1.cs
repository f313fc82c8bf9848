/*
 * Runs a looping passive hand-exercise demo on an Android device. An Animator plays one gesture
 * from a fixed list of ten, and then the hand is frozen while timed prompts, a countdown slider
 * and Android text-to-speech run through five repetitions before the next gesture starts. Update
 * owns the timing with two clocks: time covers the 8-second play phase and waittime covers the
 * 27-second prompt phase. CheckGesture turns the current gesture into a label and into the
 * animator's HandGesture integer every frame. All speech goes through playvoice, and the shared
 * runOne flag lets only one spoken line start until that coroutine's delay has passed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PasAniControll1 : MonoBehaviour
{
		/// <summary>
		/// Label found under the "Tip" object. CheckGesture overwrites it every frame, and AddState
		/// and AddState1 also write to it.
		/// </summary>
		Text NowGestureString;

		/// <summary>
		/// Prompt text found under "TipMsg". Its first child holds the countdown slider.
		/// </summary>
		Text TipMsg;

		string NowGestureStringtext;

		/// <summary>
		/// Update reassigns this every frame from NowGestureALL[NowGestureNum], so a value set from
		/// outside lasts only until the next frame.
		/// </summary>
		public GestureType NowGesture;

		Animator HandAnimator;

	/// <summary>
	/// Ten-entry sequence built in Start. NowGestureNum indexes into it, and Update wraps the index
	/// back to 0 after the last entry.
	/// </summary>
	GestureType[] NowGestureALL;

		int NowGestureNum=0;

		/// <summary>
		/// Seconds since the current cycle began. The prompt phase starts once this passes 8.
		/// </summary>
		float time;

	/// <summary>
	/// Seconds into the prompt phase. It picks the prompt band in ShowTip and is reset to 0
	/// together with time once it passes 27.
	/// </summary>
	float waittime;

	/// <summary>
	/// Set at the end of a prompt phase so that Update advances to the next gesture exactly once,
	/// then cleared.
	/// </summary>
	bool isAdd;
	public Slider waittimeslider;

	/// <summary>
	/// Starts at 1, and only AddChapter changes it.
	/// </summary>
	int state = 1;

	/// <summary>
	/// Value shown on the slider. It counts from 5 down to below 0 and then restarts at 5, giving
	/// one sweep per 5-second repetition band.
	/// </summary>
	float endtime = 5;

	void Start ()
		{
				HandAnimator = GetComponent<Animator> ();

				// GameObject.Find returns null when no object has that name, so the scene must
				// contain "Tip" and "TipMsg" or these lines throw.
				NowGestureString = GameObject.Find ("Tip").GetComponent<Text> ();

				TipMsg = GameObject.Find ("TipMsg").GetComponent<Text> ();
				// Replaces any slider assigned in the Inspector with the one on TipMsg's first
				// child.
				waittimeslider = TipMsg.transform.GetChild (0).GetComponent<Slider> ();

				NowGestureALL = new GestureType[10] {
						GestureType.Fist,
						GestureType.StretchIndex,
			GestureType.StretchMiddle, 
						GestureType.StretchRing, 
						GestureType.StretchPinky, 
						GestureType.SphericalGrab, 
						GestureType.CylindricalGrab, 
						GestureType.ThreeFingersGrab, 
						GestureType.FiveFingersGrab, 
						GestureType.Fist, 
				};


				HandAnimator = GetComponent<Animator> ();
			// Plays every gesture animation at half its normal rate.
			HandAnimator.speed = 0.5f;
		}

		// Update is called once per frame
		void Update ()
		{
		// One full cycle lasts about 35 seconds: from 0 to 8 the animation plays, and from 8 to 35
		// the prompts run.
		time+=Time.deltaTime;

		if (time > 8) {
			waittime+= Time.deltaTime;

			
				// Disabling the Animator freezes the hand at its current pose for the whole prompt
				// phase. It is re-enabled when the cycle resets.
				HandAnimator.enabled = false;
				
				ShowTip ();
								
			// The slider appears at waittime 2, when the first repetition band begins. Example:
			// from waittime 2 to 7, endtime falls from 5 to 0, then resets to 5 for the second
			// band.
			if (waittime > 2) {
				TipMsg.transform.GetChild (0).gameObject.SetActive (true);
				endtime-= Time.deltaTime;
				waittimeslider.value = endtime;

				if (endtime < 0) {
					endtime = 5;
				}
			}
				// After 2 seconds of lead-in and five 5-second bands, every timer and UI item
				// resets in one frame, so the next frame starts a new play phase.
				if (waittime > 27) {
				TipMsg.text = string.Empty;
					isAdd = true;
					time = 0;
				waittime = 0;
				endtime = 5;

					HandAnimator.enabled = true;

				TipMsg.transform.GetChild (0).gameObject.SetActive (false);
					
				}

		}



				// Advances once per cycle. Example: from index 9 the increment gives 10, which is
				// greater than 9, so the index returns to 0.
				if (isAdd) {
						NowGestureNum++;
			if(NowGestureNum > NowGestureALL.Length-1)
				NowGestureNum = 0;
						isAdd = false;
				}

		NowGesture = NowGestureALL [NowGestureNum];

		// Speaks the gesture name with an 8-second hold, matching the play phase. During the
		// prompt phase ShowTip runs earlier in the same frame and usually claims runOne first, so
		// the name is mostly spoken while the animation plays.
		if (runOne) {
			StartCoroutine (playvoice (SayName (NowGesture), 8,"5"));
			runOne = false;
		}

				// Runs every frame so that the label and the animator parameter follow NowGesture.
				CheckGesture ();
		}

		/// <summary>
		/// Returns the spoken name for a gesture. Values with no case return an empty string. Some
		/// names differ from the labels CheckGesture shows.
		/// </summary>
		string SayName (GestureType gesture)
		{
				switch (gesture) {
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
		/// Picks a prompt from waittime: two 1-second bands, then five 5-second bands ending at 27.
		/// Text is set every frame, but speech starts only when runOne is open. Each delay matches
		/// its band length, so the gate reopens about when the next band begins.
		/// </summary>
		void ShowTip ()
		{
		if (waittime < 1) {
				
				TipMsg.text = "准备";
			if (runOne) {
				StartCoroutine (playvoice ("准备", 1, "8"));
				runOne = false;
			}
		} else if (waittime < 2) {
				
				TipMsg.text = "开始！";
			if (runOne) {
				StartCoroutine (playvoice ("开始", 1, "8"));
				runOne = false;
			}
		} else if (waittime < 7) {


			TipMsg.text = "第一遍";
			if (runOne) {
				StartCoroutine (playvoice ("第一遍", 5,"4"));
				runOne = false;
			}
		} else if (waittime < 12) {
			
			TipMsg.text = "第二遍";
			if (runOne) {
				StartCoroutine (playvoice ("第二遍", 5,"4"));
				runOne = false;
			}
		} else if (waittime < 17) {

			
			TipMsg.text = "第三遍";
			if (runOne) {
				StartCoroutine (playvoice ("第三遍", 5,"4"));
				runOne = false;
			}
		} else if (waittime < 22) {
			
			
			TipMsg.text = "第四遍";
			if (runOne) {
				StartCoroutine (playvoice ("第四遍", 5,"4"));
				runOne = false;
			}
		} else if (waittime < 27) {
			
			TipMsg.text = "第五遍";
			if (runOne) {
				StartCoroutine (playvoice ("第五遍", 5,"4"));
				runOne = false;
			}

				}


		}

	bool runOne = true;
	/// <summary>
	/// Calls u3dTTS on the current Android activity with the text and the speed string unchanged.
	/// It then keeps runOne closed for delay seconds.
	/// </summary>
	IEnumerator playvoice (string speechText,float delay,string sayspeed)
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("u3dTTS",speechText,sayspeed); 
		yield return new WaitForSeconds (delay);
		runOne = true;

	}
	
	/// <summary>
	/// When Space is pressed on this frame, moves to the next index and, once past the last entry,
	/// shows the next-section text. Returns the index either way.
	/// </summary>
	int AddState ()
		{
				if (Input.GetKeyDown (KeyCode.Space)) {
						NowGestureNum++;
					Debug.Log ("123");
						if (NowGestureNum >= NowGestureALL.Length) {
								NowGestureString.text = "按A键进入下一节";
						}
				}


				return NowGestureNum;
		}

		/// <summary>
		/// Maps NowGesture to a label and a HandGesture animator integer. A gesture with no branch,
		/// such as NoGesture, leaves both as they were.
		/// </summary>
		public void CheckGesture ()
		{
				if (NowGesture == GestureType.Fist) {
						NowGestureString.text = "握拳";
						HandAnimator.SetInteger ("HandGesture", 1);

				
				} else if (NowGesture == GestureType.Normal) {
						NowGestureString.text = "无状态";
						HandAnimator.SetInteger ("HandGesture", 0);
				} else if (NowGesture == GestureType.ThumbIndex) {
						NowGestureString.text = "对食指";
						HandAnimator.SetInteger ("HandGesture", 2);
				} else if (NowGesture == GestureType.ThumbMiddle) {
						NowGestureString.text = "对中指";
						HandAnimator.SetInteger ("HandGesture", 3);
				} else if (NowGesture == GestureType.ThumbRing) {
						NowGestureString.text = "对无名指";
						HandAnimator.SetInteger ("HandGesture", 4);
				} else if (NowGesture == GestureType.ThumbPinky) {
						NowGestureString.text = "对小指";
						HandAnimator.SetInteger ("HandGesture", 5);
				} else if (NowGesture == GestureType.CylindricalGrab) {
						NowGestureString.text = "柱状抓握";
						HandAnimator.SetInteger ("HandGesture", 6);
				} else if (NowGesture == GestureType.SphericalGrab) {
						NowGestureString.text = "球状抓握";
						HandAnimator.SetInteger ("HandGesture", 7);
				} else if (NowGesture == GestureType.NearJointsBending) {
						NowGestureString.text = "近端指间关节屈曲";
						HandAnimator.SetInteger ("HandGesture", 8);
				} else if (NowGesture == GestureType.FarJointsBending) {
						NowGestureString.text = "远端指间关节屈曲";
						HandAnimator.SetInteger ("HandGesture", 9);
				} else if (NowGesture == GestureType.FiveFingersStretch) {
						NowGestureString.text = "五指并拢外展";
						HandAnimator.SetInteger ("HandGesture", 10);
				} else if (NowGesture == GestureType.FourFingersAdduct) {
						NowGestureString.text = "四指并拢";
						HandAnimator.SetInteger ("HandGesture", 11);
				} else if (NowGesture == GestureType.FiveFingersAdduct) {
						NowGestureString.text = "五指并拢";
						HandAnimator.SetInteger ("HandGesture", 12);
				} else if (NowGesture == GestureType.ThumbPalm) {
						NowGestureString.text = "拇指对掌";
						HandAnimator.SetInteger ("HandGesture", 13);
				} else if (NowGesture == GestureType.ThreeFingersGrab) {
						NowGestureString.text = "三指抓握";
						HandAnimator.SetInteger ("HandGesture", 14);
				} else if (NowGesture == GestureType.FiveFingersGrab) {
						NowGestureString.text = "五指抓握";
						HandAnimator.SetInteger ("HandGesture", 15);
				} else if (NowGesture == GestureType.StretchIndex) {
						NowGestureString.text = "伸食指";
						HandAnimator.SetInteger ("HandGesture", 16);
				} else if (NowGesture == GestureType.StretchMiddle) {
						NowGestureString.text = "伸中指";
						HandAnimator.SetInteger ("HandGesture", 17);
				} else if (NowGesture == GestureType.StretchRing) {
						NowGestureString.text = "伸无名指";
						HandAnimator.SetInteger ("HandGesture", 18);
				} else if (NowGesture == GestureType.StretchPinky) {
						NowGestureString.text = "伸小指";
						HandAnimator.SetInteger ("HandGesture", 19);
				} else if (NowGesture == GestureType.StretchIndexMiddle) {
						NowGestureString.text = "伸食指中指";
						HandAnimator.SetInteger ("HandGesture", 17);
					Debug.Log("123");
				} else if (NowGesture == GestureType.StretchInMidRing) {
						NowGestureString.text = "伸食指中指无名指";
						HandAnimator.SetInteger ("HandGesture", 18);
				} else if (NowGesture == GestureType.StretchMidRinPin) {
						NowGestureString.text = "伸中指无名指小指";
						HandAnimator.SetInteger ("HandGesture", 19);
				} else if (NowGesture == GestureType.StretchRingPinky) {
						NowGestureString.text = "伸无名指小指";
						HandAnimator.SetInteger ("HandGesture", 21);
				} else if (NowGesture == GestureType.StretchFourFingers) {
						NowGestureString.text = "伸四指";
						HandAnimator.SetInteger ("HandGesture", 22);
				} else if (NowGesture == GestureType.StretchThumb) {
						NowGestureString.text = "伸拇指";
					HandAnimator.SetInteger ("HandGesture", 23);
				}
		
		}


		/// <summary>
		/// Moves to the next section and restarts at the first gesture. The timers are left alone,
		/// so the current cycle continues.
		/// </summary>
		public void AddChapter ()
		{
			state ++;
			NowGestureNum = 0;
			
		}
		/// <summary>
		/// Advances by one, but at the last index (9) it shows the next-section text and stays
		/// there.
		/// </summary>
		public void AddState1 ()
		{
			Debug.Log ("123");
			if (NowGestureNum >= NowGestureALL.Length - 1) {
				NowGestureString.text = "按A键进入下一节";
				return ;
			}
			
				
				NowGestureNum++;
		}

		/// <summary>
		/// Asks the current Android activity to run its makePauseUnity method.
		/// </summary>
		public void back()
		{
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");  
			jo.Call ("makePauseUnity");  
			
		}
		
	/// <summary>
	/// Reloads the scene by name, which restarts every timer and the gesture index.
	/// </summary>
	public void reset()
	{
		
		Application.LoadLevel("Hand Passivity exercise");
	}
	
}
