/*
 * Drives the bones of a left hand model from five finger readings each frame. TheSameAs asks the
 * current Android activity for a string array through getFingerArray and falls back to five zeros
 * if that call throws. It parses the first five entries as absolute angles and spreads each angle
 * over that finger's joints. Start must run first: it finds the bones by name and records the
 * starting local rotation of each first joint, which keeps that joint's x and y fixed and gives
 * its z a starting point.
 */
using UnityEngine;

public class passivityLeft : MonoBehaviour {
    int[] angleTable = new int[180];
    int[] bendSamples = new int[] { 20, 31, 37, 43, 55, 58, 62, 65, 67, 70, 83, 93, 103, 109, 119, 126, 137, 142, 145, 148, 151, 156, 160, 165, 170, 172, 174, 179, 177, 174, 171, 168, 163, 158, 151, 141, 130, 116, 105, 94, 84, 73, 62, 51, 38, 21, 13, 30, 58, 83, 105, 126, 141, 148, 159, 164, 169, 172, 175, 172, 169, 163, 157, 146, 136, 119, 100, 84, 70, 59, 50, 45, 39, 32, 25, 21, 19, 14, 19, 16, 13, 31, 45, 34, 16, 13, 38, 52, 43, 25, 13, 31, 42, 58, 71, 84, 94, 100, 106, 114, 123, 130, 138, 145, 149, 152, 155, 158, 163, 166, 163, 161, 158 };
    float angle;
    int fingerNum;
    float time;
    int angleIndex;
    /// <summary>
    /// pink1, pink2 and pink3 are bound to pinky2_l, pinky3_l and pinky4_l, one number higher than
    /// the other fingers' bone names.
    /// </summary>
    GameObject thumb1, index1, middle1, pink1, ring1, thumb2, index2, middle2, pink2, ring2, thumb3, index3, middle3, pink3, ring3;
    float index1x, index1y, index1z;
    float middle1x, middle1y, middle1z;
    float ring1x, ring1y, ring1z;
    float pink1x, pink1y, pink1z;
    float thumb1x, thumb1y, thumb1z;
    int i;
    /// <summary>
    /// Latest readings, with thumb, index, middle, ring and pinky at entries 0 to 4.
    /// </summary>
    string[] fingerAngle;
    // Use this for initialization
    void Start()
    {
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
        for (int i = 0; i < 180; i++) { angleTable[i] = i;  }
    }

    // Update is called once per frame
    void Update()
    {

        TheSameAs();

    }
    void TheSameAs()
    {
        // Any exception from the Java call, including when not running on Android, yields five "0"
        // strings, which set every joint to zero bend.
        try {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            fingerAngle = jo.Call<string[]>("getFingerArray");
        }catch(System.Exception) { fingerAngle = new string[] { "0","0","0","0","0"};
        }
        // Parsing sits outside the try, so the array must hold at least five entries that
        // float.Parse accepts in the current culture; Mathf.Abs makes a reading of -30 bend the
        // same as 30.
        float thumbAngle = Mathf.Abs(float.Parse(fingerAngle[0]));
        float incexAngle = Mathf.Abs(float.Parse(fingerAngle[1]));
        float middleAngle = Mathf.Abs(float.Parse(fingerAngle[2]));
        float ringAngle = Mathf.Abs(float.Parse(fingerAngle[3]));
        float pinkAngle = Mathf.Abs(float.Parse(fingerAngle[4]));

        // The thumb spreads its bend over three axes of the second joint (0.13, -0.3, 0.08) and
        // the z axis of the tip (0.3).
        thumb2.transform.localEulerAngles = new Vector3(0.13f*thumbAngle, -0.3f * thumbAngle, 0.08f * thumbAngle);
        thumb3.transform.localEulerAngles = new Vector3(0, 0,0.3f*thumbAngle);
        // For index, middle, ring and pinky, the first joint gets 0.5 of the angle, the second 0.4
        // and the third 0.2, so 90 gives 45, 36 and 18. Lerp clamps Time.time to 1, so during the
        // first second the first joint blends from its rest z (rest 10, target 40 at Time.time 0.5
        // gives 25); after that it takes the target directly.
        index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, 0.5f * incexAngle, Time.time/1f));
        // Second and third joints get x and y of 0, replacing their rest rotation on those axes.
        index2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * incexAngle);
        index3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * incexAngle);
        middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, 0.5f * middleAngle, Time.time / 1f));
        middle2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * middleAngle);
        middle3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * middleAngle);
        ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, 0.5f * ringAngle, Time.time / 1f));
        ring2.transform.localEulerAngles = new Vector3(0, 0,0.4f * ringAngle);
        ring3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * ringAngle);
        pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, 0.5f * pinkAngle, Time.time / 1f));
        pink2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * pinkAngle);
        pink3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * pinkAngle);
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
}
