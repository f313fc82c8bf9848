/*
 * Poses two rigged hand models every frame from finger-bend readings and shows an elapsed training
 * clock. Start looks up fifteen finger bones per model by name, using the "_l" and "_r" suffixes,
 * and stores the rest Euler angles of each finger's base joint. Update then runs ShowTime and
 * TheSameAs in that order. TheSameAs pulls two five-entry string arrays from the current Android
 * activity, falling back to fixed defaults when the call fails, turns them into per-finger angles
 * and writes joint rotations, with HandID choosing which array drives which model. isStop, flipped
 * by PressStopUpToDown, freezes the second model, and back asks the activity to pause Unity.
 */
using UnityEngine;
using UnityEngine.UI;
public class MIROROGameHand : MonoBehaviour {


    private float angle;
    private int fingerNum = 0;
    private float time = 0;
    private int angleIndex = 0;
    //第一种手套动作，当数字为1时使用
    //******第一种手套动作**********************************************************************************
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
    /// Rest local Euler angles of the first model's base finger joints, captured once in Start; the
    /// posing code keeps x and y as they are and builds z from them.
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
    //*****************************************************************************************************
    //******第二种手套动作**********************************************************************************
    GameObject thumb1_r;
    GameObject index1_r;
    GameObject middle1_r;
    GameObject pink1_r;
    GameObject ring1_r;
    GameObject thumb2_r;
    GameObject index2_r;
    GameObject middle2_r;
    GameObject pink2_r;
    GameObject ring2_r;
    GameObject thumb3_r;
    GameObject index3_r;
    GameObject middle3_r;
    GameObject pink3_r;
    GameObject ring3_r;
    /// <summary>
    /// The same rest angles for the second model's base joints, used only when that model is posed.
    /// </summary>
    float index1x_r;
    float index1y_r;
    float index1z_r;
    float middle1x_r;
    float middle1y_r;
    float middle1z_r;
    float ring1x_r;
    float ring1y_r;
    float ring1z_r;
    float pink1x_r;
    float pink1y_r;
    float pink1z_r;
    float thumb1x_r;
    float thumb1y_r;
    float thumb1z_r;
    //*****************************************************************************************************

    //计时
    int hour, minute, second, millisecond;
    /// <summary>
    /// Seconds added up from Time.deltaTime on each frame this component updates; ShowTime splits
    /// it into hours, minutes and seconds.
    /// </summary>
    float Traintime = 0;//训练时间
    
    public Text TrainTimeShow;//训练时间
    int i = 0;
    //手指活动最大值
    private string[] FingerMaxNum = new string[] { "180", "180", "180", "180", "180" };//最大值180
    /// <summary>
    /// Compared as a string in TheSameAs: "1" drives the first model from fingerAngle and the
    /// second from fingerAngleBad, "0" swaps them, and any other value poses nothing. It starts as
    /// "1" and is not reassigned in this class.
    /// </summary>
    private string HandID = "1";
    private string[] fingerAngle;//左手
    private string[] FingerAllInitNumGood;//FingerAll=[180][0] [0][180] 每个手指弯曲到最大是有一个值，表示手指弯曲到什么角度。 FingerAll没有初始化
    private string[] FingerAllInitNumBad;
    
    /// <summary>
    /// When true, TheSameAs skips every write to the second model's bones, so they hold their last
    /// pose until PressStopUpToDown flips it back.
    /// </summary>
    bool isStop = false;//控制右手手指停止活动
    private string[] fingerAngleBad;//右手
    private string ReceiveHandAndGloveNum;
    private string GloveID;
    Animator play;//动作循环播放
    /// <summary>
    /// Mean of fingerAngle entries 1 to 4, refreshed only when the Android call succeeds; for
    /// example 90, 60, 30 and 0 give 45.
    /// </summary>
    private float displacement;//对应的小球在水平方向的位移
    void Awake()
    {
    } 
    void Start()
    {
        // The first model's bones are the "_l" joints, the second's the "_r" ones; the base joints'
        // rest angles are kept, as the poses are built on them.
        thumb1 = GameObject.Find("thumb1_l");
        thumb2 = GameObject.Find("thumb2_l");
        thumb3 = GameObject.Find("thumb3_l");
        index1 = GameObject.Find("index1_l");
        index2 = GameObject.Find("index2_l");
        index3 = GameObject.Find("index3_l");
        middle1 = GameObject.Find("middle1_l");
        middle2 = GameObject.Find("middle2_l");
        middle3 = GameObject.Find("middle3_l");
        ring1 = GameObject.Find("ring1_l");
        ring2 = GameObject.Find("ring2_l");
        ring3 = GameObject.Find("ring3_l");
        // The pink fields map to pinky2 through pinky4, one step above the 1 to 3 numbering of the
        // other fingers.
        pink1 = GameObject.Find("pinky2_l");
        pink2 = GameObject.Find("pinky3_l");
        pink3 = GameObject.Find("pinky4_l");
        // Read here, before TheSameAs starts overwriting localEulerAngles, so the stored values
        // are the rest pose.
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
        thumb1_r = GameObject.Find("thumb1_r");
        thumb2_r = GameObject.Find("thumb2_r");
        thumb3_r = GameObject.Find("thumb3_r");
        index1_r = GameObject.Find("index1_r");
        index2_r = GameObject.Find("index2_r");
        index3_r = GameObject.Find("index3_r");
        middle1_r = GameObject.Find("middle1_r");
        middle2_r = GameObject.Find("middle2_r");
        middle3_r = GameObject.Find("middle3_r");
        ring1_r = GameObject.Find("ring1_r");
        ring2_r = GameObject.Find("ring2_r");
        ring3_r = GameObject.Find("ring3_r");
        pink1_r = GameObject.Find("pinky2_r");
        pink2_r = GameObject.Find("pinky3_r");
        pink3_r = GameObject.Find("pinky4_r");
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
    void Update () {
        // ShowTime runs first, so the clock still advances on a frame where TheSameAs throws on a
        // bad reading.
        ShowTime();//训练时间功能
        TheSameAs();
    }
    //训练时间功能
    void ShowTime()
    {
        Traintime += Time.deltaTime;
        // The cast comes before the integer division. Example: Traintime 3725.4 truncates to 3725,
        // giving hour 1, minute (3725 - 3600) / 60 = 2 and second 125 - 120 = 5, shown as
        // 01:02:05.
        hour = (int)Traintime / 3600;//换算式
        minute = ((int)Traintime - hour * 3600) / 60;
        second = (int)Traintime - hour * 3600 - minute * 60;
        TrainTimeShow.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second, millisecond);
    }
    /// <summary>
    /// Per-frame pose pass: fetch, parse, scale, then write both models. Each bone gets a fixed
    /// ratio of its finger's bend: the base joint keeps its rest x and y, while its z and the two
    /// outer joints grow linearly with the angle.
    /// </summary>
    void TheSameAs()
    {
        try
        {
            // UnityPlayer.currentActivity is the Android activity hosting the player; the calls
            // below name Java methods on it, which have to return arrays of at least five numeric
            // strings.
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");//调用当前unity项目  
            
                 // getFingerArray feeds fingerAngle and getComponentStatus feeds fingerAngleBad;
                 // both are fetched again on every frame.
                 fingerAngle = currentActivity.Call<string[]>("getFingerArray");//获得当前安卓项目的数组
                 fingerAngleBad = currentActivity.Call<string[]>("getComponentStatus");
                 // Only entries 1 to 4 are averaged, so the thumb at index 0 is left out. Because
                 // this parse is inside the try, a short or non-numeric fingerAngle falls through
                 // to the defaults below.
                 displacement = (float.Parse(fingerAngle[1]) + float.Parse(fingerAngle[2]) + float.Parse(fingerAngle[3]) + float.Parse(fingerAngle[4])) / 4;
        }
        catch (System.Exception)//catch异常时，也是获取左手与右手的数组
        {
            // Any exception from the block above lands here. Both arrays are replaced together, so
            // every finger reads 180 in fingerAngle and 90 in fingerAngleBad, and displacement
            // keeps its previous value.
            fingerAngle = new string[] { "180", "180", "180", "180", "180" };//如果为空，就给定默认值
            fingerAngleBad = new string[] { "90", "90", "90", "90", "90" };
            }
            // These parses sit outside the try, so a missing or non-numeric entry in
            // fingerAngleBad, or in fingerAngle[0], throws out of TheSameAs for this frame. After
            // Abs, -30 and 30 give the same pose.
            float thumb_angle = Mathf.Abs(float.Parse(fingerAngle[0]));//float型，使用静态float的转为float类型，然后取绝对值。角度值有正有负，绝对值后都变为正值
            float index_angle = Mathf.Abs(float.Parse(fingerAngle[1]));
            float middle_angle = Mathf.Abs(float.Parse(fingerAngle[2]));
            float ring_angle = Mathf.Abs(float.Parse(fingerAngle[3]));
            float pink_angle = Mathf.Abs(float.Parse(fingerAngle[4]));


            float thumb_angle_r = Mathf.Abs(float.Parse(fingerAngleBad[0]));//右
            float index_angle_r = Mathf.Abs(float.Parse(fingerAngleBad[1]));
            float middle_angle_r = Mathf.Abs(float.Parse(fingerAngleBad[2]));
            float ring_angle_r = Mathf.Abs(float.Parse(fingerAngleBad[3]));
            float pink_angle_r = Mathf.Abs(float.Parse(fingerAngleBad[4]));

        //control the gamemodel move according to the finger of the glove
        thumb_angle /= float.Parse(FingerMaxNum[0]) / 180;//如果手指手套游戏最大值比较不小于180度，则手指已取得的角度数除以最大值除以180后，比例不变。
        index_angle /= float.Parse(FingerMaxNum[1]) / 180;
        middle_angle /= float.Parse(FingerMaxNum[2]) / 180;
        ring_angle /= float.Parse(FingerMaxNum[3]) / 180;
        pink_angle /= float.Parse(FingerMaxNum[4]) / 180;

        // The second array is scaled by the same per-finger maxima as the first.
        thumb_angle_r /= float.Parse(FingerMaxNum[0]) / 180;
        index_angle_r /= float.Parse(FingerMaxNum[1]) / 180;
        middle_angle_r /= float.Parse(FingerMaxNum[2]) / 180;
        ring_angle_r /= float.Parse(FingerMaxNum[3]) / 180;
        pink_angle_r /= float.Parse(FingerMaxNum[4]) / 180;
        //********************************************
        if (HandID == "1")//如果关节处id为1，即手套1
        {
            //*****thumb finger part****
            thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + 0.04f * thumb_angle);//改变手套模型可以开始调0.04f比例。
            // Thumb at angle 180: the base z rises 7.2° over rest, the middle joint is set to
            // (23.4, -27, 36) and the tip to 54° about z. The two outer joints ignore any rest
            // angle.
            thumb2.transform.localEulerAngles = new Vector3(0.13f * thumb_angle, -0.15f * thumb_angle, 0.2f * thumb_angle);
            thumb3.transform.localEulerAngles = new Vector3(0, 0, 0.3f * thumb_angle);//The angle effect +*the degree of the thumb.
            //*****index finger part*******
            index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, 0.5f * index_angle, Time.time / 4));
            // Middle and tip joints are set outright to 0.4 and 0.2 of the bend, so angle 180
            // gives 72° and 36°; with the base at 90° the finger curls 198° in total.
            index2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * index_angle);
            index3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * index_angle);
            //*****middle finger part*****
            middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, 0.5f * middle_angle, Time.time / 4));
            middle2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * middle_angle);
            middle3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * middle_angle);
            // *******ring finger part*****
            ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, 0.5f * ring_angle, Time.time / 4));
            ring2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * ring_angle);
            ring3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * ring_angle);
            // *******pinky finger part*****
            pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, 0.5f * pink_angle, Time.time / 4));
            pink2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * pink_angle);
            pink3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * pink_angle);


            // With isStop set, none of the second model's bones are written, so they keep the pose
            // they had when it was switched on.
            if (isStop != true) {
                //*****thumb finger part****
                thumb1_r.transform.localEulerAngles = new Vector3(thumb1x_r, thumb1y_r, thumb1z_r + 0.04f * thumb_angle_r);//改变手套模型可以开始调0.04f比例。
                thumb2_r.transform.localEulerAngles = new Vector3(0.13f * thumb_angle_r, -0.15f * thumb_angle_r, 0.2f * thumb_angle_r);
                thumb3_r.transform.localEulerAngles = new Vector3(0, 0, 0.3f * thumb_angle_r);//The angle effect +*the degree of the thumb.
                //*****index finger part*******
                index1_r.transform.localEulerAngles = new Vector3(index1x_r, index1y_r, Mathf.Lerp(index1z_r, 0.5f * index_angle_r, Time.time / 4));
                index2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * index_angle_r);
                index3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * index_angle_r);
                //*****middle finger part*****
                middle1_r.transform.localEulerAngles = new Vector3(middle1x_r, middle1y_r, Mathf.Lerp(middle1z_r, 0.5f * middle_angle_r, Time.time / 4));
                middle2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * middle_angle_r);
                middle3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * middle_angle_r);
                // *******ring finger part*****
                ring1_r.transform.localEulerAngles = new Vector3(ring1x_r, ring1y_r, Mathf.Lerp(ring1z_r, 0.5f * ring_angle_r, Time.time / 4));
                ring2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * ring_angle_r);
                ring3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * ring_angle_r);
                // *******pinky finger part*****
                pink1_r.transform.localEulerAngles = new Vector3(pink1x_r, pink1y_r, Mathf.Lerp(pink1z_r, 0.5f * pink_angle_r, Time.time / 4));
                pink2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * pink_angle_r);
                pink3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * pink_angle_r);
            }
        }
        else if (HandID == "0")//如果关节处id为0，即手套2
        {
            //*****thumb finger part****
            thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + 0.04f * thumb_angle_r);//改变手套模型可以开始调0.04f比例。
            thumb2.transform.localEulerAngles = new Vector3(0.13f * thumb_angle_r, -0.15f * thumb_angle_r, 0.2f * thumb_angle_r);
            thumb3.transform.localEulerAngles = new Vector3(0, 0, 0.3f * thumb_angle_r);//The angle effect +*the degree of the thumb.
            //*****index finger part*******
            index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, 0.5f * index_angle_r, Time.time / 4));
            index2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * index_angle_r);
            index3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * index_angle_r);
            //*****middle finger part*****
            middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, 0.5f * middle_angle_r, Time.time / 4));
            middle2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * middle_angle_r);
            middle3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * middle_angle_r);
            // *******ring finger part*****
            ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, 0.5f * ring_angle_r, Time.time / 4));
            ring2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * ring_angle_r);
            ring3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * ring_angle_r);
            // *******pinky finger part*****
            pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, 0.5f * pink_angle_r, Time.time / 4));
            pink2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * pink_angle_r);
            pink3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * pink_angle_r);



            // isStop again guards only the second model, whichever array drives it.
            if (isStop != true)
            {
                //*****thumb finger part****
                thumb1_r.transform.localEulerAngles = new Vector3(thumb1x_r, thumb1y_r, thumb1z_r + 0.04f * thumb_angle);//改变手套模型可以开始调0.04f比例。
                thumb2_r.transform.localEulerAngles = new Vector3(0.13f * thumb_angle, -0.15f * thumb_angle, 0.2f * thumb_angle);
                thumb3_r.transform.localEulerAngles = new Vector3(0, 0, 0.3f * thumb_angle);//The angle effect +*the degree of the thumb.
                //*****index finger part*******
                index1_r.transform.localEulerAngles = new Vector3(index1x_r, index1y_r, Mathf.Lerp(index1z_r, 0.5f * index_angle, Time.time / 4));
                index2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * index_angle);
                index3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * index_angle);
                //*****middle finger part*****
                middle1_r.transform.localEulerAngles = new Vector3(middle1x_r, middle1y_r, Mathf.Lerp(middle1z_r, 0.5f * middle_angle, Time.time / 4));
                middle2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * middle_angle);
                middle3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * middle_angle);
                // *******ring finger part*****
                ring1_r.transform.localEulerAngles = new Vector3(ring1x_r, ring1y_r, Mathf.Lerp(ring1z_r, 0.5f * ring_angle, Time.time / 4));
                ring2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * ring_angle);
                ring3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * ring_angle);
                // *******pinky finger part*****
                pink1_r.transform.localEulerAngles = new Vector3(pink1x_r, pink1y_r, Mathf.Lerp(pink1z_r, 0.5f * pink_angle, Time.time / 4));
                pink2_r.transform.localEulerAngles = new Vector3(0, 0, 0.4f * pink_angle);
                pink3_r.transform.localEulerAngles = new Vector3(0, 0, 0.2f * pink_angle);
            }

        }
        }
        
    
    /// <summary>
    /// Asks the hosting Android activity to run its makePauseUnity method. Unlike TheSameAs there
    /// is no try here, so an exception from the Java bridge reaches the caller.
    /// </summary>
    public void back()
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");//调用当前unity项目
        
        
            currentActivity.Call("makePauseUnity");
    }
    //滑动条

    public void PressStopUpToDown(string any)
    {
        // The string argument is ignored; each call flips isStop, so two calls restore motion to
        // the second model.
        isStop = !isStop;
    }
}
