/*
 * Replays a fixed bend sequence on one chosen finger of two hand rigs at once: a left set of bones
 * named with _l and a right set named with _r. Start looks up the bones by name and records the
 * base rotation of each finger's first joint. Update then calls TheSameAs every frame. TheSameAs
 * advances through bendSamples one entry per 0.1 s and writes rotations scaled from the current
 * entry to the finger picked by fingerNum. back hands control to the hosting Android activity.
 */
using UnityEngine;

public class PASpassivity : MonoBehaviour
{
    float angle;
    /// <summary>
    /// Set by the scene. Only 1 to 5 move anything: 1 thumb, 2 index, 3 middle, 4 ring, 5 pinky;
    /// the default 0 moves no finger.
    /// </summary>
    public int fingerNum;
    /// <summary>
    /// Seconds since sampleIndex last advanced; it is reset to 0 once it passes 0.1.
    /// </summary>
    float time;
    int angleIndex;
    GameObject thumb1, index1, middle1, pink1, ring1;
    GameObject thumb2, index2, middle2, pink2, ring2;
    GameObject thumb3, index3, middle3, pink3, ring3;
    float index1x, index1y, index1z;
    float middle1x, middle1y, middle1z;
    float ring1x, ring1y, ring1z;
    float pink1x, pink1y, pink1z;
    float thumb1x, thumb1y, thumb1z;

    GameObject thumb1_r, index1_r, middle1_r, pink1_r, ring1_r;
    GameObject thumb2_r, index2_r, middle2_r, pink2_r, ring2_r;
    GameObject thumb3_r, index3_r, middle3_r, pink3_r, ring3_r;
    float index1x_r, index1y_r, index1z_r;
    float middle1x_r, middle1y_r, middle1z_r;
    float ring1x_r, ring1y_r, ring1z_r;
    float pink1x_r, pink1y_r, pink1z_r;
    float thumb1x_r, thumb1y_r, thumb1z_r;

    AndroidJavaClass jc;
    AndroidJavaObject jo;
    /// <summary>
    /// Position in bendSamples, kept within 0 to 112 by TheSameAs.
    /// </summary>
    int sampleIndex;
    int[] angleTable = new int[180];
    /// <summary>
    /// The table has 113 entries, indices 0 to 112, and TheSameAs reads one per 0.1 s, so a full
    /// pass takes a little over 11 s.
    /// </summary>
    int[] bendSamples = new int[] {
        20,31,37,43,55,58,62,65,67,70,
        83,93,103,109,119,126,137,142,145,
        148,151,156,160,165,170,172,174,179,177,174,171,168,163,158,
        151,141,130,116,105,94,84,73,62,51,38,21,13,30,58,83,105,126,141,
        148,159,164,169,172,175,172,169,163,157,146,136,119,100,84,70,
        59,50,45,39,32,25,21,19,14,19,16,13,31,45,
        34,16,13,38,52,43,25,13,31,42,58,71,
        84,94,100,106,114,123,130,138,145,149,152,155,158,163,166,163,
        161,158
    };
    // Start is called before the first frame update
    void Start()
    {
        //图左
        thumb1 = GameObject.Find("thumb1_l");
        thumb2 = GameObject.Find("thumb2_l");
        thumb3 = GameObject.Find("thumb3_l");
        index1 = GameObject.Find("index1_l");
        index2 = GameObject.Find("index2_l");
        index3 = GameObject.Find("index3_l");
        middle1 = GameObject.Find("middle1_l");
        middle2 = GameObject.Find("middle2_l");
        middle3 = GameObject.Find("middle3_l");
        // The pink fields take the pinky2, pinky3 and pinky4 bones, while the other fingers use
        // their 1, 2 and 3 bones.
        pink1 = GameObject.Find("pinky2_l");
        pink2 = GameObject.Find("pinky3_l");
        pink3 = GameObject.Find("pinky4_l");
        ring1 = GameObject.Find("ring1_l");
        ring2 = GameObject.Find("ring2_l");
        ring3 = GameObject.Find("ring3_l");
        // In TheSameAs the first-joint x and y recorded here are written back unchanged, and z is
        // the start point of its Lerp. They are read only once, so a pose change after Start is
        // not picked up.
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

        //图右
        thumb1_r = GameObject.Find("thumb1_r");
        thumb2_r = GameObject.Find("thumb2_r");
        thumb3_r = GameObject.Find("thumb3_r");
        index1_r = GameObject.Find("index1_r");
        index2_r = GameObject.Find("index2_r");
        index3_r = GameObject.Find("index3_r");
        middle1_r = GameObject.Find("middle1_r");
        middle2_r = GameObject.Find("middle2_r");
        middle3_r = GameObject.Find("middle3_r");
        pink1_r = GameObject.Find("pinky2_r");
        pink2_r = GameObject.Find("pinky3_r");
        pink3_r = GameObject.Find("pinky4_r");
        ring1_r = GameObject.Find("ring1_r");
        ring2_r = GameObject.Find("ring2_r");
        ring3_r = GameObject.Find("ring3_r");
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

        for (int i = 0; i < 180; i ++)
        {
            angleTable[i] = i;
        }
    }
    void Update()
    {
        TheSameAs();
    }


    private void TheSameAs()
    {

        // Stepping depends on elapsed time, not frame count. At 60 fps about six frames pass
        // before time exceeds 0.1, and the leftover fraction is dropped when time is reset to 0,
        // so each step lasts slightly over 0.1 s.
        time += Time.deltaTime;
        if (time > 0.1f)
        {
            sampleIndex++;
            time = 0;
        }
        // The entry is read before the wrap check. Example: at 111 the timer fires, the index
        // becomes 112 and bendSamples[112] is read, then the check resets it to 0. Entry 112
        // therefore holds for a single frame, and entry 0 follows.
        angle = bendSamples[sampleIndex];
        if (sampleIndex > 111)
        {
            sampleIndex = 0;
        }
        switch (fingerNum)
        {
            case 1:
                
                // The thumb case drives only the second and third bones, with all three axes on
                // thumb2; an entry of 179 gives (23.27, -53.7, 14.32).
                thumb2.transform.localEulerAngles = new Vector3(0.13f * angle, -0.3f * angle, 0.08f * angle);
                thumb3.transform.localEulerAngles = new Vector3(0, 0, 0.3f * angle);
                thumb2_r.transform.localEulerAngles = new Vector3(0.13f * angle, -0.3f * angle, 0.08f * angle);
                thumb3_r.transform.localEulerAngles = new Vector3(0, 0, 0.3f * angle);
                break;

            case 2:
                
                // Mathf.Lerp clamps t to 0..1, and t here is Time.time. During the first second
                // after startup z blends from the recorded base toward 0.5*angle; after that it is
                // exactly 0.5*angle, e.g. 87.5 for an entry of 175.
                index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, 0.5f * angle, Time.time));
                // The factors 0.5, 0.4 and 0.2 make each bone bend less toward the tip; an entry
                // of 100 gives 50, 40 and 20 degrees.
                index2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
                index3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);

                // The right-hand copy uses the same formulas with the _r base values, so both
                // hands move in step.
                index1_r.transform.localEulerAngles = new Vector3(index1x_r, index1y_r, Mathf.Lerp(index1z_r, 0.5f * angle, Time.time));
                index2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
                index3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);
                break;

            case 3:
                
                middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, 0.5f * angle, Time.time / 1));
                middle2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
                middle3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);

                middle1_r.transform.localEulerAngles = new Vector3(middle1x_r, middle1y_r, Mathf.Lerp(middle1z_r, 0.5f * angle, Time.time / 1));
                middle2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
                middle3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);
                break;

            case 4:
                
                ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, 0.5f * angle, Time.time / 1));
                ring2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
                ring3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);

                ring1_r.transform.localEulerAngles = new Vector3(ring1x_r, ring1y_r, Mathf.Lerp(ring1z_r, 0.5f * angle, Time.time / 1));
                ring2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
                ring3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);
                break;

            case 5:
                
                pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, 0.5f * angle, Time.time / 1));
                pink2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
                pink3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);

                pink1_r.transform.localEulerAngles = new Vector3(pink1x_r, pink1y_r, Mathf.Lerp(pink1z_r, 0.5f * angle, Time.time / 1));
                pink2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
                pink3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);
                break;
        }


    }




   /// <summary>
   /// Gets the running Android activity from the static currentActivity field of
   /// com.unity3d.player.UnityPlayer and invokes its Java method makePauseUnity. AndroidJavaClass
   /// is meant for the Android player, so this call depends on running there.
   /// </summary>
   public  void  back()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("makePauseUnity");
    }
}
