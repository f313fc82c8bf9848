/*
 * Drives two rigged hand models from finger readings supplied by the hosting Android activity, and
 * shows a running training clock. Start picks which ExampleHand child model is visible, finds
 * fifteen bones for each rig and records the rest angles of their base joints. Each frame, Update
 * advances the clock and then TheSameAs runs: it pulls two five-value string arrays from the
 * activity, parses and scales them, and writes joint angles to both rigs. HandID decides which
 * array drives which rig. PressStopUpToDown freezes the second rig, and back hands control back to
 * the activity.
 */
using UnityEngine;
using UnityEngine.UI;
public class PASHand : MonoBehaviour {
	/*测量*/
	private float angle;
	private int fingerNum;
	private float time;
	private int angleIndex;
	/// <summary>
	/// Full-range value per finger, in thumb, index, middle, ring, pinky order. Each entry is
	/// divided by 180 to give a scale factor, so "180" leaves a reading unchanged.
	/// </summary>
	private string[] FingerMaxNum = {"180","180","180","180","180"};
	/*手的模型或手掌的对象*/
	private GameObject thumb1,index1,middle1,pink1,ring1,thumb2,index2,middle2,pink2,ring2,thumb3,index3,middle3,pink3,ring3;
	private float index1x,index1y,index1z,middle1x,middle1y,middle1z,ring1x,ring1y,ring1z,pink1x,pink1y,pink1z,thumb1x,thumb1y,thumb1z;
	private GameObject thumb1_r,index1_r,middle1_r,pink1_r,ring1_r,thumb2_r,index2_r,middle2_r,pink2_r,ring2_r,thumb3_r,index3_r,middle3_r,pink3_r,ring3_r;
	private float index1x_r,index1y_r,index1z_r,middle1x_r,middle1y_r,middle1z_r,ring1x_r,ring1y_r,ring1z_r,pink1x_r,pink1y_r,pink1z_r,thumb1x_r,thumb1y_r,thumb1z_r;
	/*数据存储的时间*/
	int hour,minute,second,millisecond;
	private float Traintime;
	private int i;
	/*UI上的文本显示*/
	public Text TrainTimeShow;
	/*手型的转换*/
	private string HandID = "1";
	/*角度的传递*/
	private string[] fingerAngle;
	/*模型控制*/
	private  string[] FingerAllInitNumGood;
	private  string[] FingerAllInitNumBad;
	/// <summary>
	/// Second set of five readings, taken from getComponentStatus, in the same thumb-to-pinky
	/// order. With HandID "1" it drives the "_r" rig.
	/// </summary>
	private string[] fingerAngleBad;
	bool isStop;
	// Use this for initialization
	void Start () 
	{
		// HandID "1" shows child 0 and hides child 1, and "0" does the reverse, so only one of the
		// two models is visible.
		if (HandID == "1") 
		{
			GameObject.Find ("ExampleHand").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.Find ("ExampleHand").transform.GetChild (1).gameObject.SetActive (false);
		}
		else if (HandID == "0")
		{
			GameObject.Find ("ExampleHand").transform.GetChild (0).gameObject.SetActive (false);
			GameObject.Find ("ExampleHand").transform.GetChild (1).gameObject.SetActive (true);
		}
		// The first model's bones are the "_l" joints, the second's the "_r" ones; the base joints'
		// rest angles are kept, as the poses are built on them.
		thumb1 = GameObject.Find ("thumb1_l");
		thumb2 = GameObject.Find ("thumb2_l");
		thumb3 = GameObject.Find ("thumb3_l");
		index1 = GameObject.Find ("index1_l");
		index2 = GameObject.Find ("index2_l");
		index3 = GameObject.Find ("index3_l");
		middle1 = GameObject.Find ("middle1_l");
		middle2 = GameObject.Find ("middle2_l");
		middle3 = GameObject.Find ("middle3_l");
		ring1 = GameObject.Find ("ring1_l");
		ring2 = GameObject.Find ("ring2_l");
		ring3 = GameObject.Find ("ring3_l");
		// pink1 through pink3 hold the bones named pinky2 to pinky4, so the pink1 rest angles read
		// below come from pinky2.
		pink1 = GameObject.Find ("pinky2_l");
		pink2 = GameObject.Find ("pinky3_l");
		pink3 = GameObject.Find ("pinky4_l");
		// Only base joints get stored rest angles, because only they keep their rest x and y when
		// posed. The middle and tip joints get x and y set to zero every frame.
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
		thumb1_r = GameObject.Find ("thumb1_r");
		thumb2_r = GameObject.Find ("thumb2_r");
		thumb3_r = GameObject.Find ("thumb3_r");
		index1_r = GameObject.Find ("index1_r");
		index2_r = GameObject.Find ("index2_r");
		index3_r = GameObject.Find ("index3_r");
		middle1_r = GameObject.Find ("middle1_r");
		middle2_r = GameObject.Find ("middle2_r");
		middle3_r = GameObject.Find ("middle3_r");
		ring1_r = GameObject.Find ("ring1_r");
		ring2_r = GameObject.Find ("ring2_r");
		ring3_r = GameObject.Find ("ring3_r");
		pink1_r = GameObject.Find ("pinky2_r");
		pink2_r = GameObject.Find ("pinky3_r");
		pink3_r = GameObject.Find ("pinky4_r");
		thumb1x_r = thumb1_r.transform.localEulerAngles.x;
		thumb1y_r = thumb1_r.transform.localEulerAngles.y;
		thumb1z_r = thumb1_r.transform.localEulerAngles.z;
		index1x_r = index1_r.transform.localEulerAngles.x;
		index1y_r = index1_r.transform.localEulerAngles.y;
		index1z_r = index1_r.transform.localEulerAngles.z;
		middle1x_r = middle1_r.transform.localEulerAngles.x;
		middle1y_r = middle1_r.transform.localEulerAngles.y;
		middle1z_r = middle1_r.transform.localEulerAngles.z;
		ring1x_r = ring1_r.transform.localEulerAngles.x;
		ring1y_r = ring1_r.transform.localEulerAngles.y;
		ring1z_r = ring1_r.transform.localEulerAngles.z;
		pink1x_r = pink1_r.transform.localEulerAngles.x;
		pink1y_r = pink1_r.transform.localEulerAngles.y;
		pink1z_r = pink1_r.transform.localEulerAngles.z;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The clock counts on every frame even while isStop is set, because isStop only holds back
		// the posing of the "_r" rig.
		ShowTime ();
		TheSameAs ();
	}
	/*时间*/
	void ShowTime()
	{
		// Whole seconds are split into hours, minutes and seconds. For example, Traintime 3725.4
		// gives 3725, so hour 1, minute (3725-3600)/60 = 2 and second 3725-3600-120 = 5, shown as
		// "01:02:05".
		Traintime += Time.deltaTime;
		hour = (int)Traintime / 3600;
		minute = ((int)Traintime - hour * 3600) / 60;
		second = (int)Traintime - hour * 3600 - minute * 60;
		// The format has three placeholders, so the fourth argument, millisecond, does not appear
		// in the text.
		TrainTimeShow.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", hour, minute, second, millisecond);
	}

	void TheSameAs()
	{
		// Any exception from the Java calls puts fixed fallback arrays in place of both readings:
		// 180 for every finger of the first array and 90 for the second. This means the parsing
		// below always has five entries to work with on that path.
		try 
		{
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			fingerAngle = jo.Call<string[]>("getFingerArray");
			fingerAngleBad = jo.Call<string[]>("getComponentStatus");
		}
		catch(System.Exception)
		{
			fingerAngle = new string[]{"180","180","180","180","180"};
			fingerAngleBad = new string[]{"90","90","90","90","90"};
		}
		// Readings arrive as strings and are parsed here. A negative angle is folded to its
		// magnitude, so "-40" poses a finger like "40".
		float thumb_angle = Mathf.Abs(float.Parse(fingerAngle[0]));
		float index_angle = Mathf.Abs(float.Parse(fingerAngle[1]));
		float middle_angle = Mathf.Abs(float.Parse(fingerAngle[2]));
		float ring_angle = Mathf.Abs(float.Parse(fingerAngle[3]));
		float pink_angle = Mathf.Abs(float.Parse(fingerAngle[4]));
		float thumb_angle_r = Mathf.Abs(float.Parse(fingerAngleBad[0]));
		float index_angle_r = Mathf.Abs(float.Parse(fingerAngleBad[1]));
		float middle_angle_r = Mathf.Abs(float.Parse(fingerAngleBad[2]));
		float ring_angle_r= Mathf.Abs(float.Parse(fingerAngleBad[3]));
		float pink_angle_r = Mathf.Abs(float.Parse(fingerAngleBad[4]));
		// Each reading is divided by its finger's FingerMaxNum/180. With the "180" entries the
		// factor is 1. An entry of "90" would give a factor of 0.5, turning a reading of 90 into
		// 180.
		thumb_angle/=(float.Parse(FingerMaxNum[0])/180);
		index_angle/=(float.Parse(FingerMaxNum[1])/180);
		middle_angle/=(float.Parse(FingerMaxNum[2])/180);
		ring_angle/=(float.Parse(FingerMaxNum[3])/180);
		pink_angle/=(float.Parse(FingerMaxNum[4])/180);
		thumb_angle_r/=(float.Parse(FingerMaxNum[0])/180);
		index_angle_r/=(float.Parse(FingerMaxNum[1])/180);
		middle_angle_r/=(float.Parse(FingerMaxNum[2])/180);
		ring_angle_r/=(float.Parse(FingerMaxNum[3])/180);
		pink_angle_r/=(float.Parse(FingerMaxNum[4])/180);
		// With "1", the getFingerArray readings pose the "_l" rig and the getComponentStatus
		// readings pose the "_r" rig. The "0" branch below swaps the two.
		if (HandID == "1") 
		{
			// Each finger spreads its angle over three joints: the base takes 0.5 of it, the middle
			// 0.4, the tip 0.2; the thumb adds 0.04 to rest at the base, 0.13/-0.15/0.2 in the
			// middle and 0.3 at the tip. For 180 that gives 90, 72 and 36 degrees.
			thumb1.transform.localEulerAngles=new Vector3(thumb1x,thumb1y,thumb1z+0.04f*thumb_angle);
			// For a thumb reading of 180, the middle joint gets (23.4, -27, 36), the tip gets z
			// 54, and the base gets its rest z plus 7.2.
			thumb2.transform.localEulerAngles=new Vector3(0.13f*thumb_angle,-0.15f*thumb_angle,0.2f*thumb_angle);
			thumb3.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.3f*thumb_angle);
			// Lerp clamps its t to 0..1, and t is Time.time/4. The base joint therefore blends
			// from its rest z toward the target over the first four seconds since the game
			// started, and holds the target from then on. At Time.time 2 with a reading of 180, z
			// lies halfway between the rest z and 90.
			index1.transform.localEulerAngles=new Vector3(index1x,index1y,Mathf.Lerp(index1z,0.5f*index_angle, Time.time/4));
			// Middle and tip joints are written with absolute angles, so whatever rotation the
			// bone had before is replaced every frame.
			index2.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*index_angle);
			index3.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*index_angle);
			middle1.transform.localEulerAngles=new Vector3(middle1x,middle1y,Mathf.Lerp(middle1z,0.5f*middle_angle, Time.time/4));
			middle2.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*middle_angle);
			middle3.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*middle_angle);
			ring1.transform.localEulerAngles=new Vector3(ring1x,ring1y,Mathf.Lerp(ring1z,0.5f*ring_angle, Time.time/4));
			ring2.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*ring_angle);
			ring3.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*ring_angle);
			pink1.transform.localEulerAngles=new Vector3(pink1x,pink1y,Mathf.Lerp(pink1z,0.5f*pink_angle, Time.time/4));
			pink2.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*pink_angle);
			pink3.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*pink_angle);
			// While isStop is set, the "_r" rig keeps its last pose, but the "_l" rig goes on
			// following its readings.
			if (!isStop) 
			{
				thumb1_r.transform.localEulerAngles=new Vector3(thumb1x_r,thumb1y_r,thumb1z_r+0.04f*thumb_angle_r);
				thumb2_r.transform.localEulerAngles=new Vector3(0.13f*thumb_angle_r,-0.15f*thumb_angle_r,0.2f*thumb_angle_r);
				thumb3_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.3f*thumb_angle_r);
				index1_r.transform.localEulerAngles=new Vector3(index1x_r,index1y_r,Mathf.Lerp(index1z_r,0.5f*index_angle_r, Time.time/4));
				index2_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*index_angle_r);
				index3_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*index_angle_r);
				middle1_r.transform.localEulerAngles=new Vector3(middle1x_r,middle1y_r,Mathf.Lerp(middle1z_r,0.5f*middle_angle_r, Time.time/4));
				middle2_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*middle_angle_r);
				middle3_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*middle_angle_r);
				ring1_r.transform.localEulerAngles=new Vector3(ring1x_r,ring1y_r,Mathf.Lerp(ring1z_r,0.5f*ring_angle_r, Time.time/4));
				ring2_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*ring_angle_r);
				ring3_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*ring_angle_r);
				pink1_r.transform.localEulerAngles=new Vector3(pink1x_r,pink1y_r,Mathf.Lerp(pink1z_r,0.5f*pink_angle_r, Time.time/4));
				pink2_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*pink_angle_r);
				pink3_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*pink_angle_r);
			}
		} 
		else if (HandID == "0") 
		{
			// The same posing rules apply here with the arrays swapped: the getComponentStatus
			// readings drive the "_l" rig.
			thumb1.transform.localEulerAngles=new Vector3(thumb1x,thumb1y,thumb1z+0.04f*thumb_angle_r);
			thumb2.transform.localEulerAngles=new Vector3(0.13f*thumb_angle_r,-0.15f*thumb_angle_r,0.2f*thumb_angle_r);
			thumb3.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.3f*thumb_angle_r);
			index1.transform.localEulerAngles=new Vector3(index1x,index1y,Mathf.Lerp(index1z,0.5f*index_angle_r, Time.time/4));
			index2.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*index_angle_r);
			index3.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*index_angle_r);
			middle1.transform.localEulerAngles=new Vector3(middle1x,middle1y,Mathf.Lerp(middle1z,0.5f*middle_angle_r, Time.time/4));
			middle2.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*middle_angle_r);
			middle3.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*middle_angle_r);
			ring1.transform.localEulerAngles=new Vector3(ring1x,ring1y,Mathf.Lerp(ring1z,0.5f*ring_angle_r, Time.time/4));
			ring2.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*ring_angle_r);
			ring3.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*ring_angle_r);
			pink1.transform.localEulerAngles=new Vector3(pink1x,pink1y,Mathf.Lerp(pink1z,0.5f*pink_angle_r, Time.time/4));
			pink2.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*pink_angle_r);
			pink3.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*pink_angle_r);
			// isStop still gates the "_r" rig, which now takes the getFingerArray readings.
			if (!isStop) 
			{
				thumb1_r.transform.localEulerAngles=new Vector3(thumb1x_r,thumb1y_r,thumb1z_r+0.04f*thumb_angle);
				thumb2_r.transform.localEulerAngles=new Vector3(0.13f*thumb_angle,-0.15f*thumb_angle,0.2f*thumb_angle);
				thumb3_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.3f*thumb_angle);
				index1_r.transform.localEulerAngles=new Vector3(index1x_r,index1y_r,Mathf.Lerp(index1z_r,0.5f*index_angle, Time.time/4));
				index2_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*index_angle);
				index3_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*index_angle);
				middle1_r.transform.localEulerAngles=new Vector3(middle1x_r,middle1y_r,Mathf.Lerp(middle1z_r,0.5f*middle_angle, Time.time/4));
				middle2_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*middle_angle);
				middle3_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*middle_angle);
				ring1_r.transform.localEulerAngles=new Vector3(ring1x_r,ring1y_r,Mathf.Lerp(ring1z_r,0.5f*ring_angle, Time.time/4));
				ring2_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*ring_angle);
				ring3_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*ring_angle);
				pink1_r.transform.localEulerAngles=new Vector3(pink1x_r,pink1y_r,Mathf.Lerp(pink1z_r,0.5f*pink_angle, Time.time/4));
				pink2_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.4f*pink_angle);
				pink3_r.transform.localEulerAngles=new Vector3(0.0f,0.0f,0.2f*pink_angle);
			}
		}
	}
	/*返回*/
	public void back()
	{
		// The current activity is fetched on each call, and makePauseUnity is invoked on it with
		// no arguments.
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("makePauseUnity");
	}
	private string ReceiveHandAndGloveNum;
	private string GloveID;
	Animator play;
	/// <summary>
	/// The string argument is ignored. Each call flips isStop, so two calls resume posing of the
	/// "_r" rig.
	/// </summary>
	public void PressStopUpToDown(string any)
	{
		isStop = !isStop;
	}
}
