/*
 * Poses an on-screen hand model every frame from five per-finger readings supplied by the Android
 * activity that hosts Unity. Start asks the activity which hand is in use, shows the matching
 * model, finds its fifteen finger joints by name and records the rest angles of each finger's root
 * joint. Update then fetches the readings and scales each one against a per-finger maximum held by
 * the HandController's animatorControll. It uses that component's current gesture to pick a
 * hand-tuned pose, in which each joint angle is a fixed fraction of its finger's scaled reading.
 * back hands control to the activity, and reset reloads a scene by name.
 */
using UnityEngine;

/// <summary>
/// The component depends on objects it finds by name. HandChoose must have a left model at child 0
/// and a right model at child 1. The bones must carry an _l or _r suffix, and HandController must
/// carry an animatorControll. These references are resolved once in Start and never looked up
/// again.
/// </summary>
public class passivitySameHand : MonoBehaviour
{
	private float time;
	private int state = 1;
	private float Testtime;
	private int angleIndex = 0;// 手指弯曲数组下标

	/// <summary>
	/// Each finger is held as three joints running outward from the root. The "1" joint is posed
	/// relative to the rest angles saved in Start. The "2" and "3" joints get absolute local
	/// angles, so their rest pose in the model is overwritten as soon as a posed gesture runs.
	/// </summary>
	private GameObject thumb1;//大拇指第一关节点
	private GameObject index1;//食指
	private GameObject middle1;//中指
	/// <summary>
	/// The pink fields are bound one step further along the chain than the other fingers. In both
	/// branches of Start, pink1, pink2 and pink3 take the pinky2, pinky3 and pinky4 objects.
	/// </summary>
	private GameObject pink1;//小指
	private GameObject ring1;//无名指
	private GameObject thumb2;
	private GameObject index2;
	private GameObject middle2;
	private GameObject pink2;
	private GameObject ring2;
	private GameObject thumb3;
	private GameObject index3;
	private GameObject middle3;
	private GameObject pink3;
	private GameObject ring3;

	/// <summary>
	/// These are the rest angles of each root joint, read once in Start before any pose is written.
	/// Gesture cases keep x and y at or near these values and use z as the start of the ease toward
	/// the target bend. The thumb root instead adds its bend on top of thumb1z.
	/// </summary>
	private float index1x, index1y, index1z;//食指第一节点初始角度
	private float middle1x, middle1y, middle1z;//中指
	private float ring1x, ring1y, ring1z;//无名指
	private float pink1x, pink1y, pink1z;//小指
	private float thumb1x, thumb1y, thumb1z;//大拇指第一节点
	private float thumb2z;
	private int i;
	/// <summary>
	/// Holds the latest readings as strings, replaced on every frame by TheSameAs: index 0 is the
	/// thumb, then index, middle, ring and pinky. At least five entries are needed, because indices
	/// 0 to 4 are read without a length check. It is internal, so other classes in the assembly can
	/// read the last reading.
	/// </summary>
	internal string[] fingerAngle;// 收到的角度
	/// <summary>
	/// The hand selector is compared as a string: "1" selects the right-hand bones and "0" the
	/// left. Start replaces this default with the first token from the activity.
	/// </summary>
	private string HandID = "0";
	private bool connectAndroid;

	internal float displacement;//中指中间关节距离
	/// <summary>
	/// Supplies FingerMaxNum, the per-finger maximum readings as strings, and NowGesture, which
	/// selects the pose branch. It is resolved once in Start and dereferenced on every frame by
	/// TheSameAs.
	/// </summary>
	private animatorControll animatorControllInstance;
	/// <summary>
	/// Holds the raw reply of getGloveMode, which Start expects to be a hand id and a glove id
	/// separated by a single space.
	/// </summary>
	private string ReceiveHandAndGloveNum;
	private string GloveID;

    private void Start()
	{
		// The hosting activity is reached through UnityPlayer.currentActivity, the same route used
		// in TheSameAs and back. getGloveMode must exist on that activity and return a string.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		ReceiveHandAndGloveNum=jo.Call<string>("getGloveMode");
		// Splits on one space character. The reply needs at least two tokens, or reading index 1
		// throws. For "1 2", HandID becomes "1" and GloveID becomes "2". A double space, as in "1
		// 2", gives an empty GloveID instead.
		string[] ReceiveArrayHandAndGlove=ReceiveHandAndGloveNum.Split(' ');
		HandID=ReceiveArrayHandAndGlove[0];
		GloveID=ReceiveArrayHandAndGlove[1];
		// Only "1" and "0" are handled. Any other HandID skips both branches and leaves the bone
		// fields null. The first rest-angle read below then throws, and Start stops before
		// animatorControllInstance is set.
		if (HandID=="1")
		{
			// GameObject.Find returns only active objects, so the right-hand model is switched on
			// before its bones are looked up. The left model at child 0 is not touched here and
			// keeps whatever active state the scene gave it.
			GameObject.Find ("HandChoose").transform.GetChild (1).gameObject.SetActive (true);
			thumb1 = GameObject.Find("thumb1_r");
			thumb2 = GameObject.Find("thumb2_r");
			thumb3 = GameObject.Find("thumb3_r");
			index1 = GameObject.Find("index1_r");
			index2 = GameObject.Find("index2_r");
			index3 = GameObject.Find("index3_r");
			middle1 = GameObject.Find("middle1_r");
			middle2 = GameObject.Find("middle2_r");
			middle3 = GameObject.Find("middle3_r");
			// The pinky lookups start at pinky2, not pinky1, so the pinky's three driven joints
			// sit one joint further out than those of the other fingers.
			pink1 = GameObject.Find("pinky2_r");
			pink2 = GameObject.Find("pinky3_r");
			pink3 = GameObject.Find("pinky4_r");
			ring1 = GameObject.Find("ring1_r");
			ring2 = GameObject.Find("ring2_r");
			ring3 = GameObject.Find("ring3_r");
		}
		else if (HandID=="0")
		{
			// This mirrors the right-hand branch: child 0 is enabled, every lookup uses the _l
			// suffix, and the pinky keeps the same offset.
			GameObject.Find ("HandChoose").transform.GetChild (0).gameObject.SetActive (true);
			thumb1 = GameObject.Find("thumb1_l");
			thumb2 = GameObject.Find("thumb2_l");
			thumb3 = GameObject.Find("thumb3_l");
			index1 = GameObject.Find("index1_l");
			index2 = GameObject.Find("index2_l");
			index3 = GameObject.Find("index3_l");
			middle1 = GameObject.Find("middle1_l");
			middle2 = GameObject.Find("middle2_l");
			middle3 = GameObject.Find("middle3_l");
			pink1 = GameObject.Find("pinky2_l");
			pink2 = GameObject.Find("pinky3_l");
			pink3 = GameObject.Find("pinky4_l");
			ring1 = GameObject.Find("ring1_l");
			ring2 = GameObject.Find("ring2_l");
			ring3 = GameObject.Find("ring3_l");
		}
		// Captures the rest pose of the root joints after the bones have been found. Only the root
		// joints and thumb2's z are saved here. Nothing records the rest angles of the other
		// second and third joints.
		thumb1x = thumb1.transform.localEulerAngles.x;
		thumb1y = thumb1.transform.localEulerAngles.y;
		thumb1z = thumb1.transform.localEulerAngles.z;
		thumb2z = thumb2.transform.localEulerAngles.z;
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

		// Found by name once. If HandController is missing or has no animatorControll, this line
		// throws, and TheSameAs then meets a null reference on every frame.
		animatorControllInstance =GameObject.Find("HandController").GetComponent<animatorControll>();
	}

	/// <summary>
	/// The whole mapping, Android calls included, runs on every frame with no change detection. The
	/// pose is recomputed and rewritten even when the readings have not changed.
	/// </summary>
	private void Update()
	{
		TheSameAs();
	}

    // 同步映射
    private void TheSameAs()
    {
        // The per-frame pipeline has three steps: fetch five readings from the activity, turn each
        // into a non-negative angle scaled against that finger's maximum, then write a
        // gesture-specific pose. Angles written here stay on the transforms, so gestures with an
        // empty case keep the last pose written in an earlier frame.
        try
        {
            // A new bridge object is created on each call. getComponentStatus must return a string
            // array of at least five numeric strings.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            fingerAngle = jo.Call<string[]>("getComponentStatus");
        }
        catch (System.Exception)
        {
            // Any exception from the bridge falls back to this fixed array. The fallback goes
            // through the same parsing, Abs and scaling as a real reading.
            fingerAngle = new string[] { "0", "0", "150", "30", "0" };
        }
        // 避免角度变为负
        float thumbMapping = Mathf.Abs(float.Parse(fingerAngle[0]));
        // Parsing happens outside the try, so a non-numeric or missing entry throws out of Update
        // instead of falling back. Abs folds negative readings onto positive ones, so "-40" is
        // treated as 40.
        float indexMapping = Mathf.Abs(float.Parse(fingerAngle[1]));
        float middleMapping = Mathf.Abs(float.Parse(fingerAngle[2]));
        float ringMapping = Mathf.Abs(float.Parse(fingerAngle[3]));
        float pinkMapping = Mathf.Abs(float.Parse(fingerAngle[4]));
        // Dividing by max/180 rescales each reading so that its finger's maximum maps to 180. For
        // a thumb reading of 150 with FingerMaxNum[0] of "300", the divisor is 300/180 ≈ 1.667,
        // and 150/1.667 gives 90. A maximum of "0" makes the divisor zero: float division then
        // yields Infinity for a nonzero reading and NaN for a zero one, with no exception.
        thumbMapping = thumbMapping / (float.Parse(animatorControllInstance.FingerMaxNum[0]) / 180);
        indexMapping = indexMapping / (float.Parse(animatorControllInstance.FingerMaxNum[1]) / 180);
        middleMapping = middleMapping / (float.Parse(animatorControllInstance.FingerMaxNum[2]) / 180);
        ringMapping = ringMapping / (float.Parse(animatorControllInstance.FingerMaxNum[3]) / 180);
        pinkMapping = pinkMapping / (float.Parse(animatorControllInstance.FingerMaxNum[4]) / 180);
        // Each posed case multiplies the scaled values by hand-tuned fractions, and those
        // fractions decide how far each joint bends for a given reading. Cases that only break
        // write nothing, so the hand holds its previous pose.
        switch (animatorControllInstance.NowGesture)
        {
            // NoGesture and Normal write no angles.
            case GestureType.NoGesture:
                break;
            case GestureType.Normal:
                break;
            // Fist eases all four finger roots toward half the scaled reading, bends the second
            // and third joints by 0.4 and 0.2 of it, and adds a small extra z on the thumb root.
            case GestureType.Fist:
                // The right and left branches differ only in the thumb root factor: 0.02 here and
                // 0.04 on the left. Every other joint gets the same angles. A HandID other than
                // "1" or "0" writes nothing.
                if (HandID == "1")//右手
                {
                    // The thumb root's added z grows from 0 to its full value over the first
                    // second of Time.time, because Mathf.Lerp clamps t at 1. With thumbMapping 90,
                    // the full offset is 1.8 degrees; at Time.time 0.5, 0.9 is added to thumb1z.
                    thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z+Mathf.Lerp(0, (float)0.02 * thumbMapping, Time.time));//旋转
                    // thumb2 gets an absolute angle on all three axes, each proportional to the
                    // thumb reading. At thumbMapping 90 this is (11.7, -13.5, 13.5).
                    thumb2.transform.localEulerAngles = new Vector3((float)0.13 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.15 * thumbMapping);
                    thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.3 * thumbMapping);
                    //食指
                    index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.5 * indexMapping, Time.time / 4));
                    // The second and third joints take fixed fractions of their own finger's
                    // reading, so they bend in step with it. An indexMapping of 90 gives index2 a
                    // z of 36 and index3 a z of 18.
                    index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * indexMapping);
                    index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * indexMapping);
                    //中指
                    middle1.transform.localEulerAngles = new Vector3(middle1x - 1, middle1y, Mathf.Lerp(middle1z, (float)0.5 * middleMapping, Time.time / 4));
                    middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                    // middle3 also gets a fixed y of 5 that does not depend on the reading.
                    middle3.transform.localEulerAngles = new Vector3(0, 5, (float)0.2 * middleMapping);
                    //无名指
                    ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, (float)0.5 * ringMapping, Time.time / 4));
                    ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                    ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);
                    //小指
                    pink1.transform.localEulerAngles = new Vector3(pink1x - 2, pink1y, Mathf.Lerp(pink1z, (float)0.5 * pinkMapping, Time.time / 4));
                    pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                    pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                }
                else if (HandID == "0")//左手
                {
                    // The left-hand thumb root uses twice the right-hand factor. At thumbMapping
                    // 90, the full added z is 3.6 rather than 1.8.
                    thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z+Mathf.Lerp(0, (float)0.04 * thumbMapping, Time.time));//旋转
                    thumb2.transform.localEulerAngles = new Vector3((float)0.13 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.15 * thumbMapping);
                    thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.3 * thumbMapping);
                    //食指
                    index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.5 * indexMapping, Time.time / 4));
                    index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * indexMapping);
                    index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * indexMapping);
                    //中指
                    middle1.transform.localEulerAngles = new Vector3(middle1x - 1, middle1y, Mathf.Lerp(middle1z, (float)0.5 * middleMapping, Time.time / 4));
                    middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                    middle3.transform.localEulerAngles = new Vector3(0, 5, (float)0.2 * middleMapping);
                    //无名指
                    ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, (float)0.5 * ringMapping, Time.time / 4));
                    ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                    ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);

                    //小指
                    pink1.transform.localEulerAngles = new Vector3(pink1x - 2, pink1y, Mathf.Lerp(pink1z, (float)0.5 * pinkMapping, Time.time / 4));
                    pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                    pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                }
                break;
            case GestureType.ThumbIndex:
                // In ThumbIndex, the thumb root's extra z is applied directly, with no ease, at
                // 0.01 of the reading (0.9 at 90). thumb2's x factor drops to 0.05. The fingers
                // use the same z fractions as Fist, but their root x values stay at rest and
                // middle3 gets no y.
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.01 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.05 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.15 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.3 * thumbMapping);
                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.5 * indexMapping, Time.time / 4));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * indexMapping);
                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.5 * middleMapping, Time.time / 4));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);
                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, (float)0.5 * ringMapping, Time.time / 4));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);
                //小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, (float)0.5 * pinkMapping, Time.time / 4));
                pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // ThumbMiddle, ThumbRing and ThumbPinky each raise the thumb root's extra z further
            // (0.032, 0.08, then 0.10 of the reading) and widen thumb2's z factor to 0.25 or 0.30.
            // In all three, the index and middle roots target 0.2 of the reading instead of 0.5.
            case GestureType.ThumbMiddle:
                // At thumbMapping 90, the added root z is 2.88 here, against 7.2 for ThumbRing and
                // 9 for ThumbPinky.
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.032 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.05 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.25 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.25 * thumbMapping);
                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.2 * indexMapping, Time.time / 4));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * indexMapping);
                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.2 * middleMapping, Time.time / 4));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);
                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, (float)0.5 * ringMapping, Time.time / 4));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);
                //小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, (float)0.5 * pinkMapping, Time.time / 4));
                pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // ThumbRing also lowers the ring root target to 0.23 of the reading, and the third
            // joints of index, middle and ring to 0.1. The pinky keeps the Fist-like target of
            // 0.5.
            case GestureType.ThumbRing://无名指对指
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.08 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.05 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.30 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.25 * thumbMapping);
                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.2 * indexMapping, Time.time / 4));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * indexMapping);
                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.2 * middleMapping, Time.time / 4));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * middleMapping);
                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, (float)0.23 * ringMapping, Time.time / 4));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * ringMapping);
                //小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, (float)0.5 * pinkMapping, Time.time / 4));
                pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // ThumbPinky matches ThumbRing except at the thumb root (0.10 instead of 0.08) and at
            // the pinky. The pinky root target drops to 0.2, and its second joint also changes.
            case GestureType.ThumbPinky:
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.10 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.05 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.30 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.25 * thumbMapping);

                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.2 * indexMapping, Time.time / 4));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * indexMapping);

                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.2 * middleMapping, Time.time / 4));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * middleMapping);

                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, (float)0.23 * ringMapping, Time.time / 4));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * ringMapping);

                //小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y,
                     Mathf.Lerp(pink1z, (float)0.2 * pinkMapping, Time.time / 4));
                // Here the pinky's second joint also tilts on x with the reading, so it turns
                // toward the thumb.
                pink2.transform.localEulerAngles = new Vector3((float)0.1 * pinkMapping, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // ThumbPalm writes nothing, so the hand keeps the previous frame's pose.
            case GestureType.ThumbPalm:
                break;
            // ThreeFingersGrab eases its roots over one second (t = Time.time or Time.time / 1,
            // clamped) instead of four. The thumb root tilts 4 degrees on x from rest. The index
            // and middle roots target 0.27 and 0.29 of the reading, with the middle root 5 degrees
            // off rest on x and lighter second joints at 0.2. The ring and pinky use a 0.2, 0.4,
            // 0.2 pattern.
            case GestureType.ThreeFingersGrab:
                thumb1.transform.localEulerAngles = new Vector3(thumb1x - 4, thumb1y, thumb1z + (float)0.11 * thumbMapping);
                // thumb2 bends slightly negative on x here. At thumbMapping 90 it becomes (-1.8,
                // -18, 10.8).
                thumb2.transform.localEulerAngles = new Vector3((float)-0.02 * thumbMapping, (float)-0.20 * thumbMapping, (float)0.12 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.15 * thumbMapping);
                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)(0.27) * indexMapping, Time.time));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * indexMapping);
                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x + 5, middle1y, Mathf.Lerp(middle1z, (float)0.29 * middleMapping, Time.time / 1));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * middleMapping);

                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, (float)0.2 * ringMapping, Time.time / 1));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);

                // 小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, (float)0.2 * pinkMapping, Time.time / 1));
                pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // FiveFingersGrab spreads fixed root x offsets per finger: index -10, ring +3, and
            // pinky +3 with y -1. The roots ease over one second toward 0.25 to 0.29 of the
            // reading, and the pinky's second joint gets a fixed x of 5 with a light 0.1 bend.
            case GestureType.FiveFingersGrab://5指合握
                // The two hand branches are identical except for the middle root's x, which stays
                // at rest on the right and is rest minus 5 on the left.
                if (HandID == "1")//右手
                {
                    // The thumb root gets 0.15 of the reading added with no ease, 13.5 at
                    // thumbMapping 90, plus a 4-degree x tilt from rest.
                    thumb1.transform.localEulerAngles = new Vector3(thumb1x - 4, thumb1y, thumb1z + (float)0.15 * thumbMapping);
                    thumb2.transform.localEulerAngles = new Vector3((float)-0.02 * thumbMapping, (float)-0.20 * thumbMapping, (float)0.13 * thumbMapping);
                    thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.15 * thumbMapping);
                    //食指
                    index1.transform.localEulerAngles = new Vector3(index1x - 10, index1y, Mathf.Lerp(index1z, (float)(0.27) * indexMapping, Time.time));

                    index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * indexMapping);
                    index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * indexMapping);

                    //中指
                    middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.29 * middleMapping, Time.time / 1));
                    middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);
                    middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * middleMapping);

                    //无名指
                    ring1.transform.localEulerAngles = new Vector3(ring1x + 3, ring1y, Mathf.Lerp(ring1z, (float)0.27 * ringMapping, Time.time / 1));
                    ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);
                    ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * ringMapping);

                    // 小指
                    pink1.transform.localEulerAngles = new Vector3(pink1x + 3, pink1y - 1, Mathf.Lerp(pink1z, (float)0.25 * pinkMapping, Time.time / 1));
                    // The 5-degree x here does not depend on the reading, so even a zero reading
                    // leaves this joint tilted.
                    pink2.transform.localEulerAngles = new Vector3(5, 0, (float)0.1 * pinkMapping);
                    pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * pinkMapping);
                }
                else if (HandID == "0")//左手
                {
                    thumb1.transform.localEulerAngles = new Vector3(thumb1x - 4, thumb1y, thumb1z + (float)0.15 * thumbMapping);
                    thumb2.transform.localEulerAngles = new Vector3((float)-0.02 * thumbMapping, (float)-0.20 * thumbMapping, (float)0.13 * thumbMapping);
                    thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.15 * thumbMapping);
                    //食指
                    index1.transform.localEulerAngles = new Vector3(index1x - 10, index1y, Mathf.Lerp(index1z, (float)(0.27) * indexMapping, Time.time));

                    index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * indexMapping);
                    index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * indexMapping);

                    //中指
                    middle1.transform.localEulerAngles = new Vector3(middle1x - 5, middle1y, Mathf.Lerp(middle1z, (float)0.29 * middleMapping, Time.time / 1));
                    middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);
                    middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * middleMapping);

                    //无名指
                    ring1.transform.localEulerAngles = new Vector3(ring1x + 3, ring1y, Mathf.Lerp(ring1z, (float)0.27 * ringMapping, Time.time / 1));
                    ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);
                    ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * ringMapping);

                    // 小指
                    pink1.transform.localEulerAngles = new Vector3(pink1x + 3, pink1y - 1, Mathf.Lerp(pink1z, (float)0.25 * pinkMapping, Time.time / 1));
                    pink2.transform.localEulerAngles = new Vector3(5, 0, (float)0.1 * pinkMapping);
                    pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.1 * pinkMapping);
                }
                break;
            // The adduction gestures, like the other empty cases, leave the joints as they were
            // last written.
            case GestureType.FourFingersAdduct:
                break;
            case GestureType.FiveFingersAdduct:
                break;
            // SphericalGrab, CylindricalGrab and FiveFingersStretch write the same angles. The
            // roots ease over one second toward half the reading, the second and third joints take
            // 0.4 and 0.2, and the thumb gets 0.06 at its root and a wide 0.40 z at thumb2. Each
            // case is written out separately, so editing one does not change the others.
            case GestureType.SphericalGrab://球握
                // At thumbMapping 90, the root gains 5.4 on z, thumb2 becomes (11.7, -13.5, 36)
                // and thumb3's z is 27.
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.06 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.13 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.40 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.3 * thumbMapping);

                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.5 * indexMapping, Time.time));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * indexMapping);

                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.5 * middleMapping, Time.time / 1));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);
                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, (float)0.5 * ringMapping, Time.time / 1));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);

                // 小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, (float)0.5 * pinkMapping, Time.time / 1));
                pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // The angles match SphericalGrab, written out again.
            case GestureType.CylindricalGrab://柱握
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.06 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.13 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.40 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.3 * thumbMapping);

                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.5 * indexMapping, Time.time));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * indexMapping);

                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.5 * middleMapping, Time.time / 1));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);

                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, (float)0.5 * ringMapping, Time.time / 1));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);

                // 小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, (float)0.5 * pinkMapping, Time.time / 1));
                pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // The angles are again those of SphericalGrab and CylindricalGrab.
            case GestureType.FiveFingersStretch:
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.06 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.13 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.40 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.3 * thumbMapping);

                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.5 * indexMapping, Time.time));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * indexMapping);

                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.5 * middleMapping, Time.time / 1));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);

                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, (float)0.5 * ringMapping, Time.time / 1));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);

                // 小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, (float)0.5 * pinkMapping, Time.time / 1));
                pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // StretchIndex, StretchPinky, StretchMiddle and StretchRing all write this same pose.
            // The thumb is posed as in SphericalGrab, and the roots ease toward 0.3 of the reading
            // over one second. The index second and third joints sit at 0.36 and 0.16, and the
            // ring root is tilted 6 degrees on x from rest.
            case GestureType.StretchIndex:
                // The thumb angles equal those of SphericalGrab.
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.06 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.13 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.40 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.3 * thumbMapping);

                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.3 * indexMapping, Time.time));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.36 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.16 * indexMapping);

                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.3 * middleMapping, Time.time / 1));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);
                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x + 6, ring1y, Mathf.Lerp(ring1z, (float)0.3 * ringMapping, Time.time / 1));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);
                // 小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, (float)0.3 * pinkMapping, Time.time / 1));
                pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // StretchIndexMiddle and StretchInMidRing write nothing.
            case GestureType.StretchIndexMiddle:
                break;
            case GestureType.StretchInMidRing:
                break;
            // The angles are identical to StretchIndex.
            case GestureType.StretchPinky:
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.06 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.13 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.40 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.3 * thumbMapping);
                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.3 * indexMapping, Time.time));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.36 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.16 * indexMapping);

                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.3 * middleMapping, Time.time / 1));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);
                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x + 6, ring1y, Mathf.Lerp(ring1z, (float)0.3 * ringMapping, Time.time / 1));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);
                // 小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, (float)0.3 * pinkMapping, Time.time / 1));
                pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            case GestureType.StretchRingPinky:
                break;
            case GestureType.StretchMidRinPin:
                break;
            // StretchFourFingers raises every finger root target to 0.4 of the reading and gives
            // index2 a small x tilt proportional to the reading. It moves the pinky root 6 degrees
            // and its second joint to -1 degree on x, and leaves the ring root at its rest x.
            case GestureType.StretchFourFingers:
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.06 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.13 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.40 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.3 * thumbMapping);
                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.4 * indexMapping, Time.time));
                // index2's x is 0.03 of the reading, 2.7 at indexMapping 90, alongside a z of
                // 32.4.
                index2.transform.localEulerAngles = new Vector3((float)0.03 * indexMapping, 0, (float)0.36 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.16 * indexMapping);
                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.4 * middleMapping, Time.time / 1));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);
                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, (float)0.4 * ringMapping, Time.time / 1));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);
                // 小指
                pink1.transform.localEulerAngles = new Vector3(pink1x - 6, pink1y, Mathf.Lerp(pink1z, (float)0.4 * pinkMapping, Time.time / 1));
                pink2.transform.localEulerAngles = new Vector3(-1, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // NearJointsBending, FarJointsBending and StretchThumb write nothing.
            case GestureType.NearJointsBending:
                break;
            case GestureType.FarJointsBending:
                break;
            case GestureType.StretchThumb:
                break;
            // The angles are the same as StretchIndex.
            case GestureType.StretchMiddle:
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.06 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.13 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.40 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.3 * thumbMapping);
                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.3 * indexMapping, Time.time));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.36 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.16 * indexMapping);

                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.3 * middleMapping, Time.time / 1));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);
                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x + 6, ring1y, Mathf.Lerp(ring1z, (float)0.3 * ringMapping, Time.time / 1));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);
                // 小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, (float)0.3 * pinkMapping, Time.time / 1));
                pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // The angles are the same as StretchIndex.
            case GestureType.StretchRing:
                thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + (float)0.06 * thumbMapping);//旋转
                thumb2.transform.localEulerAngles = new Vector3((float)0.13 * thumbMapping, (float)-0.15 * thumbMapping, (float)0.40 * thumbMapping);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, (float)0.3 * thumbMapping);
                //食指
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, (float)0.3 * indexMapping, Time.time));
                index2.transform.localEulerAngles = new Vector3(0, 0, (float)0.36 * indexMapping);
                index3.transform.localEulerAngles = new Vector3(0, 0, (float)0.16 * indexMapping);

                //中指
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, (float)0.3 * middleMapping, Time.time / 1));
                middle2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * middleMapping);
                middle3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * middleMapping);
                //无名指
                ring1.transform.localEulerAngles = new Vector3(ring1x + 6, ring1y, Mathf.Lerp(ring1z, (float)0.3 * ringMapping, Time.time / 1));
                ring2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * ringMapping);
                ring3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * ringMapping);
                // 小指
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, (float)0.3 * pinkMapping, Time.time / 1));
                pink2.transform.localEulerAngles = new Vector3(0, 0, (float)0.4 * pinkMapping);
                pink3.transform.localEulerAngles = new Vector3(0, 0, (float)0.2 * pinkMapping);
                break;
            // Gesture values not listed here also leave the pose unchanged.
            default:
                break;
        }
    }

	// 返回主Activity
	public void back()
	{
		// Asks the hosting activity, through the same UnityPlayer.currentActivity route, to run
		// its makePauseUnity method. Nothing in this component is changed by the call.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("makePauseUnity");
    }

	// 重置
	public void reset()
	{
		// Reloads the "Hand Assess" scene by name. If this component is in that scene, its new
		// instance runs Start again and re-reads the glove mode. A scene load does not reset
		// Time.time, so after a reload the root-joint eases driven by Time.time are already at
		// their full targets.
		Application.LoadLevel("Hand Assess");
    }
}
