/*
 * Drives the finger joints of both in-game hands from five bend angles read every frame from the
 * hosting Android activity. Start looks up each finger joint by scene name and stores the rest
 * rotation of each base joint. Update then calls TheSameAs, which fetches the angles, normalises
 * and clamps them, and writes local rotations to the joints. Start must run before the first
 * Update, because TheSameAs uses the found objects and the stored rest angles. The left and right
 * hands receive identical bend values.
 */
using UnityEngine;

public class PianoHandCheck : MonoBehaviour
{
    float angle;
    int fingerNum;

	//玩家手指实际的弯曲角度
    internal float angle1;
    internal float angle2;
    internal float angle3;
    internal float angle4;
    internal float angle5;

    float time;
    int angleIndex = 0;

    AndroidJavaClass jc;
    AndroidJavaObject jo;
    int i;
    string[] fingerAngle;
    string[] FingerAllInitNumGood;
    string[] FingerAllInitNumBad;
    /// <summary>
    /// Per-finger calibration maxima kept as strings. Each reading is divided by (max / 180), so
    /// the default "180" gives a divisor of 1 and leaves readings unchanged, while "90" would
    /// double a reading before clamping.
    /// </summary>
    string[] FingerMaxNum = new string[5] { "180", "180", "180", "180", "180" };

    GameObject thumb1L, thumb2L, thumb3L;
    GameObject index1L, index2L, index3L;
    GameObject middle1L, middle2L, middle3L;
    GameObject pink1L, pink2L, pink3L;
    GameObject ring1L, ring2L, ring3L;

    /// <summary>
    /// Rest rotations of each left base joint, captured once in Start. TheSameAs keeps x and y from
    /// these values and lerps z away from the stored value.
    /// </summary>
    float thumb1xL, thumb1yL, thumb1zL;
    float index1xL, index1yL, index1zL;
    float middle1xL, middle1yL, middle1zL;
    float ring1xL, ring1yL, ring1zL;
    float pink1xL, pink1yL, pink1zL;

    GameObject thumb1R, thumb2R, thumb3R;
    GameObject index1R, index2R, index3R;
    GameObject middle1R, middle2R, middle3R;
    GameObject pink1R, pink2R, pink3R;
    GameObject ring1R, ring2R, ring3R;

    float thumb1xR, thumb1yR, thumb1zR;
    float index1xR, index1yR, index1zR;
    float middle1xR, middle1yR, middle1zR;
    float ring1xR, ring1yR, ring1zR;
    float pink1xR, pink1yR, pink1zR;

    /// <summary>
    /// GameObject.Find returns null when no object has the name, so each lookup below must match
    /// the hand rig. A missing joint makes the transform reads that follow throw. The pink1 to
    /// pink3 variables hold the objects named pinky2 to pinky4.
    /// </summary>
    void Start()
    {

        //游戏中左手手指
        thumb1L = GameObject.Find("thumb1_l");
        thumb2L = GameObject.Find("thumb2_l");
        thumb3L = GameObject.Find("thumb3_l");
        index1L = GameObject.Find("index1_l");
        index2L = GameObject.Find("index2_l");
        index3L = GameObject.Find("index3_l");
        middle1L = GameObject.Find("middle1_l");
        middle2L = GameObject.Find("middle2_l");
        middle3L = GameObject.Find("middle3_l");
        pink1L = GameObject.Find("pinky2_l");
        pink2L = GameObject.Find("pinky3_l");
        pink3L = GameObject.Find("pinky4_l");
        ring1L = GameObject.Find("ring1_l");
        ring2L = GameObject.Find("ring2_l");
        ring3L = GameObject.Find("ring3_l");

        // Unity reports localEulerAngles in the 0 to 360 range. The z stored here is the starting
        // point of the base-joint lerp in TheSameAs.
        thumb1xL = thumb1L.transform.localEulerAngles.x;
        thumb1yL = thumb1L.transform.localEulerAngles.y;
        thumb1zL = thumb1L.transform.localEulerAngles.z;

        index1xL = index1L.transform.localEulerAngles.x;
        index1yL = index1L.transform.localEulerAngles.y;
        index1zL = index1L.transform.localEulerAngles.z;

        middle1xL = middle1L.transform.localEulerAngles.x;
        middle1yL = middle1L.transform.localEulerAngles.y;
        middle1zL = middle1L.transform.localEulerAngles.z;

        ring1xL = ring1L.transform.localEulerAngles.x;
        ring1yL = ring1L.transform.localEulerAngles.y;
        ring1zL = ring1L.transform.localEulerAngles.z;

        pink1xL = pink1L.transform.localEulerAngles.x;
        pink1yL = pink1L.transform.localEulerAngles.y;
        pink1zL = pink1L.transform.localEulerAngles.z;

        //游戏中右手手指
        thumb1R = GameObject.Find("thumb1_r");
        thumb2R = GameObject.Find("thumb2_r");
        thumb3R = GameObject.Find("thumb3_r");
        index1R = GameObject.Find("index1_r");
        index2R = GameObject.Find("index2_r");
        index3R = GameObject.Find("index3_r");
        middle1R = GameObject.Find("middle1_r");
        middle2R = GameObject.Find("middle2_r");
        middle3R = GameObject.Find("middle3_r");
        pink1R = GameObject.Find("pinky2_r");
        pink2R = GameObject.Find("pinky3_r");
        pink3R = GameObject.Find("pinky4_r");
        ring1R = GameObject.Find("ring1_r");
        ring2R = GameObject.Find("ring2_r");
        ring3R = GameObject.Find("ring3_r");

        // Same capture for the right hand. These stored values are separate from the left ones,
        // even though both hands are driven by the same angles.
        thumb1xR = thumb1R.transform.localEulerAngles.x;
        thumb1yR = thumb1R.transform.localEulerAngles.y;
        thumb1zR = thumb1R.transform.localEulerAngles.z;

        index1xR = index1R.transform.localEulerAngles.x;
        index1yR = index1R.transform.localEulerAngles.y;
        index1zR = index1R.transform.localEulerAngles.z;

        middle1xR = middle1R.transform.localEulerAngles.x;
        middle1yR = middle1R.transform.localEulerAngles.y;
        middle1zR = middle1R.transform.localEulerAngles.z;

        ring1xR = ring1R.transform.localEulerAngles.x;
        ring1yR = ring1R.transform.localEulerAngles.y;
        ring1zR = ring1R.transform.localEulerAngles.z;

        pink1xR = pink1R.transform.localEulerAngles.x;
        pink1yR = pink1R.transform.localEulerAngles.y;
        pink1zR = pink1R.transform.localEulerAngles.z;

    }

    

    /// <summary>
    /// Runs the whole read-and-pose cycle once per frame. Apart from the lerp on the base joints,
    /// nothing smooths the motion between frames.
    /// </summary>
    void Update()
    {
        TheSameAs();
    }

    void TheSameAs()
    {
        try
        {
            // Each call creates a new Java class handle, asks for the current activity, then calls
            // getFingerArray. That method is expected to return at least five numeric strings,
            // thumb first.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");// 获取Unity接口的类
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            fingerAngle = jo.Call<string[]>("getFingerArray");
        }
        catch
        {
            // Fallback used when any step of the Java call throws. After clamping, it gives the
            // thumb 50 and the other four fingers 60, which are the lower limits.
            fingerAngle = new string[] { "0", "10", "20", "30", "50" };
        }
        // The sign is discarded, so readings of -75 and 75 bend the finger equally. Parsing sits
        // outside the try, so fewer than five entries or a non-numeric entry throws here and skips
        // the rest of this frame's pose.
        angle1 = Mathf.Abs(float.Parse(fingerAngle[0]));
        angle2 = Mathf.Abs(float.Parse(fingerAngle[1]));
        angle3 = Mathf.Abs(float.Parse(fingerAngle[2]));
        angle4 = Mathf.Abs(float.Parse(fingerAngle[3]));
        angle5 = Mathf.Abs(float.Parse(fingerAngle[4]));

        angle1 = angle1 / (float.Parse(FingerMaxNum[0]) / 180f);
        angle2 = angle2 / (float.Parse(FingerMaxNum[1]) / 180f);
        angle3 = angle3 / (float.Parse(FingerMaxNum[2]) / 180f);
        angle4 = angle4 / (float.Parse(FingerMaxNum[3]) / 180f);
        angle5 = angle5 / (float.Parse(FingerMaxNum[4]) / 180f);

        // Limits are 50 to 100 for the thumb and 60 to 130 for the other fingers. Example: a raw
        // index reading of 75 becomes 75 / (180 / 180) = 75, which is inside the range and stays
        // 75.
        angle1 = Mathf.Clamp(angle1, 50f, 100f);
        angle2 = Mathf.Clamp(angle2, 60f, 130f);
        angle3 = Mathf.Clamp(angle3, 60f, 130f);
        angle4 = Mathf.Clamp(angle4, 60f, 130f);
        angle5 = Mathf.Clamp(angle5, 60f, 130f);
        
            //拇指
            thumb1L.transform.localEulerAngles = new Vector3(-99.3f + 0.34f * angle1, -290.68f + 1.85f * angle1, 257.026f - 1.9f * angle1);
        // Every thumb axis is a linear function of angle1, and both hands share it. At angle1 =
        // 50: x = -99.3 + 17 = -82.3, y = -290.68 + 92.5 = -198.18, and z = 257.026 - 95 =
        // 162.026.
        thumb1R.transform.localEulerAngles = new Vector3(-99.3f + 0.34f * angle1, -290.68f + 1.85f * angle1, 257.026f - 1.9f * angle1);

        //食指
        index1L.transform.localEulerAngles = new Vector3(index1xL, index1yL, Mathf.Lerp(index1zL, 0.5f * angle2, Time.time));
        // Each finger is a three-joint chain driven on z only. The base joint heads toward 0.5 ×
        // angle, the middle joint gets 0.4 × angle, and the tip gets 0.2 × angle, with x and y
        // zeroed on the outer two. With angle2 = 75, the targets are 37.5, 30 and 15.
        index2L.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle2);
        index3L.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle2);

        // Mathf.Lerp clamps t to 1, and t here is Time.time. So from one second after startup
        // onward, the base joint sits exactly at 0.5 × angle rather than easing toward it.
        index1R.transform.localEulerAngles = new Vector3(index1xR, index1yR, Mathf.Lerp(index1zR, 0.5f * angle2, Time.time));
        index2R.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle2);
        index3R.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle2);
        //中指
        middle1L.transform.localEulerAngles = new Vector3(middle1xL, middle1yL, Mathf.Lerp(middle1zL, 0.5f * angle3, Time.time / 1));
        // The middle finger follows angle3 with the same 0.5 / 0.4 / 0.2 split. Time.time / 1 is
        // the same t as in the index chain.
        middle2L.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle3);
        middle3L.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle3);

        middle1R.transform.localEulerAngles = new Vector3(middle1xR, middle1yR, Mathf.Lerp(middle1zR, 0.5f * angle3, Time.time / 1));
        middle2R.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle3);
        middle3R.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle3);
        //无名指
        ring1L.transform.localEulerAngles = new Vector3(ring1xL, ring1yL, Mathf.Lerp(ring1zL, 0.5f * angle4, Time.time / 1));
        // The ring finger uses angle4, the fourth entry of the Java array.
        ring2L.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle4);
        ring3L.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle4);

        ring1R.transform.localEulerAngles = new Vector3(ring1xR, ring1yR, Mathf.Lerp(ring1zR, 0.5f * angle4, Time.time / 1));
        ring2R.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle4);
        ring3R.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle4);
        //小拇指
        pink1L.transform.localEulerAngles = new Vector3(pink1xL, pink1yL, Mathf.Lerp(pink1zL, 0.5f * angle5, Time.time / 1));
        // The pinky uses angle5 on the objects found under the pinky2 to pinky4 names.
        pink2L.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle5);
        pink3L.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle5);

        pink1R.transform.localEulerAngles = new Vector3(pink1xR, pink1yR, Mathf.Lerp(pink1zR, 0.5f * angle5, Time.time / 1));
        pink2R.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle5);
        pink3R.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle5);
    }

    /// <summary>
    /// 返回键点击事件
    /// </summary>
    public void back()
    {
        // Back-button handler that asks the current Android activity to run makePauseUnity. Unlike
        // TheSameAs, this call has no try/catch around it.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");// 获取Unity接口的类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("makePauseUnity");
    }
}
