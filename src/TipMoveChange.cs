/*
 * Runs a guided piano game: once ChooseSong picks a song, Update steps through songNow note by
 * note, lights that note's keys and finger marker, and moves arrows and finger-number sprites over
 * it. index advances either when CheckHandAngle sees the finger bend past its threshold or when
 * the per-key timer in EndTimeControll runs out. Each advance plays a note prefab and starts
 * coroutines that restore key colours, hide the marker and dip the keys; these coroutines read
 * index − 1. The score, index*100+100, is sent once to the Android activity when the song ends or
 * the 180-second countdown expires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TipMoveChange : MonoBehaviour {
    //声明游戏状态
    private enum PianoState {
        chooseSong,
        playing,
        showresult,
        Playingshowresult
    }
    //初始化一些数值和各种状态
    private float arrowBaseY;
    /// <summary>
    /// Position of the current note in songNow and also the score base: grade and every Android
    /// report use index*100+100.
    /// </summary>
    internal int index;
    /// <summary>
    /// Finger number 1..5 taken from the current note in Update, not the note itself; e.g. note 6
    /// gives 6 − 2 = 4, and notes 1 and 2 stay 1 and 2.
    /// </summary>
    internal int tipRight;
    /// <summary>
    /// Note numbers 1..7; each selects key children note − 1 and note + 6 under Use. There are 28
    /// notes, so a finished song scores 28*100+100 = 2900.
    /// </summary>
    internal int[] song1 = { 4, 4, 1, 1, 2, 2, 1, 7, 7, 6, 6, 5, 5, 4,
    1, 1, 7, 7, 6, 6, 5, 1, 1, 7, 7, 6, 6, 5 };
    /// <summary>
    /// 25 notes, so a finished song scores 2600.
    /// </summary>
    internal int[] song2 = { 3, 3, 4, 3, 6, 5, 3, 3, 4, 3, 7, 6, 3, 3, 1, 7, 6, 5, 4, 7, 7, 5, 3, 4,
    3 };
    /// <summary>
    /// Set only in ChooseSong, which also switches to playing; the playing branch reads it every
    /// frame.
    /// </summary>
    internal int[] songNow;
    public GameObject arrowLeft;
    public GameObject arrowRight;
    public GameObject TipNumLeft;
    public GameObject TipNumRight;
    public bool isstart;

    public Text grade;

    /// <summary>
    /// Seconds left in the round. It drops only while playing, and at 0 or below the round ends
    /// early.
    /// </summary>
    private float countDown = 180f;
    public Text endTime;

    //状态初始化
    private PianoState thisstate;

    private PianoHandCheck pianohandcheck;

    private PianoColliderCheck colliderCheck;

    private MeshRenderer TipKeyRight;
    private MeshRenderer TipKeyLeft;
    private CameraPathAnimator lajinCamera;

    public SpriteRenderer puzi;
    private string[] tiptext;
    public Text TipText;
    private GameObject Canvas;
    private GameObject TipAll;
    private GameObject Main;
    public GameObject HandRight;
    public GameObject HandRightHand;
    public GameObject HandLeftHand;
    public GameObject HandLeft;
    public GameObject Use;
    public GameObject HandAll;

    //游戏数据初始化
    private float EveryKeyEndTime;
    /// <summary>
    /// Shows EveryKeyEndTime, the seconds left before the current key advances by itself.
    /// </summary>
    public Slider EveryKeyEndTimeSlider;
    /// <summary>
    /// Phase of the one-second key blink in tipLighting.
    /// </summary>
    private float time;
    public Material Lucency;
    public Material Entity;
    private SkinnedMeshRenderer HandMeshRenderer;
    private string ReceiveHandAndGloveNum;
    /// <summary>
    /// Seconds a key waits before EndTimeControll advances it; EveryKeyEndTime is reset to this
    /// after every advance, whether timed or pressed.
    /// </summary>
    private int InitTime = 2;
    /// <summary>
    /// Makes the automatic score report in Update go out only once, even though the result branches
    /// run on many frames.
    /// </summary>
    private bool isSendToAndroid = true;
    /// <summary>
    /// Latch for CheckHandAngle: a bend above 90 counts only while this is true, and it is re-armed
    /// only after the angle drops below 70, so one held bend cannot advance several notes.
    /// </summary>
    private bool BackToJust = true;
    /// <summary>
    /// Chooses which hand's finger markers tipLighting and InitMaterial use, and the material
    /// pairing in ChangeHandMaterial; only "1" and "0" are checked.
    /// </summary>
    private string HandID = "1";
    private string GloveID = "0";

    // Use this for initialization
    void Start()
    {
        // Stored once so the arrows' bobbing in Update stays relative to their height in the
        // scene.
        arrowBaseY = arrowLeft.transform.localPosition.y;
        thisstate = PianoState.chooseSong;
        // GameObject.Find returns only active objects; if Path, Canvas, main or TipAll is missing,
        // the field is null and later uses throw.
        lajinCamera = GameObject.Find("Path").GetComponent<CameraPathAnimator>();
        Canvas = GameObject.Find("Canvas");
        Main = GameObject.Find("main");
        TipAll = GameObject.Find("TipAll");

        pianohandcheck = HandAll.GetComponent<PianoHandCheck>();

        // The first key gets the full InitTime before it advances by itself.
        EveryKeyEndTime = InitTime;
    }
    void Update()
    {
        switch (thisstate)//不同状态判断
        {
            case PianoState.chooseSong://曲目选择状态
                // Shows the song menu every frame until ChooseSong changes the state.
                Canvas.transform.GetChild(1).gameObject.SetActive(true);
                break;

            case PianoState.playing://弹琴跟随演示过程
                if (index < songNow.Length)//没有播放完
                {
                    // The countdown runs only while notes remain, so it stops once the last note
                    // has been played.
                    countDown -= Time.deltaTime;
                    //判断左右手指法
                    grade.text = (index * 100 + 100).ToString();
                    // The cast truncates, e.g. 12.7 seconds shows as 12.
                    endTime.text = ((int)countDown).ToString();
                    //传入正确的音高
                    tipRight = songNow[index];
                    //根据音高判断左右手 右手音高是123 左手456 第一个键是左手的4
                    if (tipRight >= 3)
                    {
                        //根据音高计算出手指对应的键
                        tipRight = songNow[index] - 2;
                        //左手
                        HandRight.transform.localPosition = new Vector3(0.0444f, -0.0505f, -0.4646f);//把右手稍稍左移一个刻度显示
                        // Notes 3 and above use this pair of hand positions, notes 1 and 2 the
                        // else pair; they differ on x by 0.0634 for the right hand and 0.051 for
                        // the left.
                        HandLeft.transform.localPosition = new Vector3(-0.22f, -0.0576f, -0.4676f);//把左手稍稍左移一个刻度显示
                    }
                    else
                    {
                        //右手
                        HandRight.transform.localPosition = new Vector3(-0.019f, -0.0505f, -0.4646f);
                        HandLeft.transform.localPosition = new Vector3(-0.169f, -0.0576f, -0.4676f);
                    }
                    //倒计时结束游戏结束
                    if (countDown <= 0)
                    {
                        //方片展开
                        Canvas.transform.GetChild(4).GetChild(3).gameObject.SetActive(true);
                        // The rest of this frame still runs after the switch to showresult; from
                        // the next frame the result branch takes over.
                        thisstate = PianoState.showresult;
                        if (isSendToAndroid)
                        {
                            //发送分数给android
                            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                            // Calls Java methods on the UnityPlayer current activity, sending the
                            // score and then 0 to sendToAndroidBreath.
                            jo.Call("sendToAndroidGameResult", index * 100 + 100);
                            jo.Call("sendToAndroidBreath", 0);
                            isSendToAndroid = false;
                        }
                    }
                    // The coroutine body runs synchronously up to its yield, so the per-key timer
                    // drops by one frame's time per Update. It may advance index before the lines
                    // below read songNow[index]; past the last note they wait for the result.
                    StartCoroutine(EndTimeControll());
                    // The timer may have moved index past the last note; stopping here keeps
                    // songNow[index] in range, and the next frame takes the finished branch.
                    if (index >= songNow.Length)
                    {
                        break;
                    }
                    // If EndTimeControll just advanced, this lights the new note while tipRight
                    // still holds the finger of the previous note.
                    tipLighting();
                    // A detected press here advances index too, which is why the bound is checked
                    // again before the arrows read songNow[index].
                    CheckHandAngle(tipRight);
                    if (index >= songNow.Length)
                    {
                        break;
                    }
                    //下面的箭头左右移动位置
                    arrowLeft.transform.localPosition = new Vector3(-1.82f - 0.24f * (songNow[index] - 1), arrowBaseY + Mathf.PingPong(Time.time / 2, 0.6f), 1.25f);
                    arrowRight.transform.localPosition = new Vector3(1.42f + 0.24f * (songNow[index] - 1), arrowBaseY + Mathf.PingPong(Time.time / 2, 0.6f), 1.25f);
                    // The number sprites follow the same 0.24 step 1.2 above the arrows, with
                    // their own x bases of −1.93 and 1.50.
                    TipNumLeft.transform.localPosition = new Vector3(-1.93f - 0.24f * (songNow[index] - 1), arrowBaseY + 1.2f + Mathf.PingPong(Time.time / 2, 0.6f), 1.25f);
                    TipNumRight.transform.localPosition = new Vector3(1.50f + 0.24f * (songNow[index] - 1), arrowBaseY + 1.2f + Mathf.PingPong(Time.time / 2, 0.6f), 1.25f);
                    //根据音高找到箭头上的数字并替代
                    // The sprite is chosen by finger number, 1..5, not by note.
                    Sprite tipNum = Resources.Load("Piano/TipNum/" + tipRight, typeof(Sprite)) as Sprite;
                    TipNumLeft.GetComponent<SpriteRenderer>().sprite = tipNum;
                    TipNumRight.GetComponent<SpriteRenderer>().sprite = tipNum;
                }
                else//曲目播放完
                {
                    // Finishing the song opens child 2 of the result panel, while an expired
                    // countdown or DropOut opens child 3.
                    Canvas.transform.GetChild(4).GetChild(2).gameObject.SetActive(true);
                    thisstate = PianoState.showresult;
                    if (isSendToAndroid)
                    {
                        //发送分数给android
                        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                        // Here index equals the song length, so the score is length*100+100.
                        jo.Call("sendToAndroidGameResult", index * 100 + 100);
                        jo.Call("sendToAndroidBreath", 0);
                        isSendToAndroid = false;
                    }
                }
                break;
            case PianoState.showresult://显示结算界面
                // Runs every frame in this state: it hides the play objects and copies the score
                // text into child 5 of the result panel.
                Main.transform.GetChild(0).gameObject.SetActive(false);
                Main.transform.GetChild(1).gameObject.SetActive(false);
                TipAll.transform.GetChild(0).gameObject.SetActive(false);
                Canvas.transform.GetChild(2).gameObject.SetActive(false);
                Canvas.transform.GetChild(3).gameObject.SetActive(false);
                Canvas.transform.GetChild(4).gameObject.SetActive(true);
                Canvas.transform.GetChild(5).gameObject.SetActive(false);
                GameObject ShowResult = Canvas.transform.GetChild(4).gameObject;
                Text showText = ShowResult.transform.GetChild(5).GetComponent<Text>();
                showText.text = grade.text;
                break;
            case PianoState.Playingshowresult://法片展开的跟随模式
                // Same as showresult, and also swaps the texture of the panel's child 6 for the
                // PlayingExit texture.
                Canvas.transform.GetChild(4).gameObject.SetActive(true);
                Main.transform.GetChild(0).gameObject.SetActive(false);
                Main.transform.GetChild(1).gameObject.SetActive(false);
                TipAll.transform.GetChild(0).gameObject.SetActive(false);
                Canvas.transform.GetChild(2).gameObject.SetActive(false);
                Canvas.transform.GetChild(3).gameObject.SetActive(false);
                Canvas.transform.GetChild(5).gameObject.SetActive(false);
                GameObject ShowResultPlaying = Canvas.transform.GetChild(4).gameObject;
                Text showTextPlaying = ShowResultPlaying.transform.GetChild(5).GetComponent<Text>();
                showTextPlaying.text = grade.text;
                RawImage exitOutbutton = ShowResultPlaying.transform.GetChild(6).GetComponent<RawImage>();
                exitOutbutton.texture = Resources.Load("Piano/Texture/PlayingExit") as Texture;
                break;
        }
    }
    /// <summary>
    /// Per-key timer: when EveryKeyEndTime falls below 0, InitTime seconds of frames after the last
    /// advance, it plays the note and advances with the same sequence that CheckHandAngle uses for
    /// a detected press.
    /// </summary>
    IEnumerator EndTimeControll()
    {
        EveryKeyEndTime -= Time.deltaTime;
        if (EveryKeyEndTime < 0)//正确按完下面的按键
        {
            // Loads a prefab by note, e.g. pressVoice4 for note 4, and parents it under the object
            // named voice; waittime destroys it 3 seconds later.
            GameObject rightvoice = Instantiate(Resources.Load("pressVoice" + songNow[index])) as GameObject;//对应按键的音高进行讯响输出
            rightvoice.transform.parent = GameObject.Find("voice").transform;
            index++;
            // Coroutines started after the increment see the advanced index. InitMaterial and
            // ButtonDrop read index − 1 to reach the note just played.
            StartCoroutine(InitMaterial());//高度恢复
            StartCoroutine(ButtonDrop());//下沉
            StartCoroutine(waittime(rightvoice, 3f));
            StartCoroutine(ToLowerTouchFeedBack());
            EveryKeyEndTime = InitTime;
        }
        EveryKeyEndTimeSlider.value = EveryKeyEndTime;
        yield return new WaitForSeconds(0.01f);
    }


    //根据手的角度判断部分转折点
    private void CheckHandAngle(int tipRight)
    {
        // Each case reads the angle for one finger from PianoHandCheck, angle1 through angle5;
        // e.g. note 7 gives tipRight 5, so only angle5 counts. All five cases share the same body.
        switch (tipRight)
        {
            case 1://C
                if (BackToJust)
                {
                    // A bend above 90 counts as a press: the note is played and advanced as in
                    // EndTimeControll, the key timer restarts, and the latch closes.
                    if (pianohandcheck.angle1 > 90)
                    {
                        GameObject rightvoice = Instantiate(Resources.Load("pressVoice" + songNow[index])) as GameObject;
                        rightvoice.transform.parent = GameObject.Find("voice").transform;
                        index++;
                        StartCoroutine(InitMaterial());
                        StartCoroutine(ButtonDrop());
                        StartCoroutine(waittime(rightvoice, 3f));
                        StartCoroutine(ToLowerTouchFeedBack());
                        EveryKeyEndTime = InitTime;
                        BackToJust = false;
                    }
                }
                else
                {
                    // Angles from 70 to 90 leave the latch as it is; only dropping below 70
                    // re-arms it.
                    if (pianohandcheck.angle1 < 70)
                    {
                        BackToJust = true;
                    }
                }
                break;
            case 2://D
                if (BackToJust)
                {
                    if (pianohandcheck.angle2 > 90)
                    {
                        GameObject rightvoice = Instantiate(Resources.Load("pressVoice" + songNow[index])) as GameObject;
                        rightvoice.transform.parent = GameObject.Find("voice").transform;
                        index++;
                        StartCoroutine(InitMaterial());
                        StartCoroutine(ButtonDrop());
                        StartCoroutine(waittime(rightvoice, 3f));
                        StartCoroutine(ToLowerTouchFeedBack());
                        EveryKeyEndTime = InitTime;
                        BackToJust = false;
                    }
                }
                else
                {
                    if (pianohandcheck.angle2 < 70)
                    {
                        BackToJust = true;
                    }
                }
                break;
            case 3://E
                if (BackToJust)
                {
                    if (pianohandcheck.angle3 > 90)
                    {
                        GameObject rightvoice = Instantiate(Resources.Load("pressVoice" + songNow[index])) as GameObject;
                        rightvoice.transform.parent = GameObject.Find("voice").transform;
                        index++;
                        StartCoroutine(InitMaterial());
                        StartCoroutine(ButtonDrop());
                        StartCoroutine(waittime(rightvoice, 3f));
                        StartCoroutine(ToLowerTouchFeedBack());
                        EveryKeyEndTime = InitTime;
                        BackToJust = false;
                    }
                }
                else
                {
                    if (pianohandcheck.angle3 < 70)
                    {
                        BackToJust = true;
                    }
                }
                break;
            case 4://F
                if (BackToJust)
                {
                    if (pianohandcheck.angle4 > 90)
                    {
                        GameObject rightvoice = Instantiate(Resources.Load("pressVoice" + songNow[index])) as GameObject;
                        rightvoice.transform.parent = GameObject.Find("voice").transform;
                        index++;
                        StartCoroutine(InitMaterial());
                        StartCoroutine(ButtonDrop());
                        StartCoroutine(waittime(rightvoice, 3f));
                        StartCoroutine(ToLowerTouchFeedBack());
                        EveryKeyEndTime = InitTime;
                        BackToJust = false;
                    }
                }
                else
                {
                    if (pianohandcheck.angle4 < 70)
                    {
                        BackToJust = true;
                    }
                }
                break;
            case 5://G
                if (BackToJust)
                {
                    if (pianohandcheck.angle5 > 90)
                    {
                        GameObject rightvoice = Instantiate(Resources.Load("pressVoice" + songNow[index])) as GameObject;
                        rightvoice.transform.parent = GameObject.Find("voice").transform;
                        index++;
                        StartCoroutine(InitMaterial());
                        StartCoroutine(ButtonDrop());
                        StartCoroutine(waittime(rightvoice, 3f));
                        StartCoroutine(ToLowerTouchFeedBack());
                        EveryKeyEndTime = InitTime;
                        BackToJust = false;
                    }
                }
                else
                {
                    if (pianohandcheck.angle5 < 70)
                    {
                        BackToJust = true;
                    }
                }
                break;
        }
    }
    //琴键灯高亮显示
    private void tipLighting()
    {
        // Children note − 1 and note + 6 of Use are the same note in its two rows of seven keys;
        // e.g. note 4 lights children 3 and 10.
        TipKeyRight = Use.transform.GetChild(songNow[index] - 1).GetChild(0).GetComponent<MeshRenderer>();
        TipKeyLeft = Use.transform.GetChild(songNow[index] + 6).GetChild(0).GetComponent<MeshRenderer>();
        for (int i = 0; i < 10; i++)
        {
            if (i != songNow[index] - 1 || i != songNow[index] + 6)
            {
                Use.transform.GetChild(i).GetChild(0).GetComponent<MeshRenderer>().material.color = Color.white;
            }
        }
        if(HandID == "1")
        {
            // Turns on the marker for finger tipRight; InitMaterial turns the same marker off
            // after the note is played.
            MeshRenderer[] tiphand = HandRightHand.transform.GetChild(tipRight - 1).GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < tiphand.Length; i++)
            {
                tiphand[i].enabled = true;
            }
        }else if(HandID == "0")
        {
            MeshRenderer[] tiphand = HandLeftHand.transform.GetChild(tipRight - 1).GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < tiphand.Length; i++)
            {
                tiphand[i].enabled = true;
            }
        }
        // Blink cycle: green below 0.5 s, white from 0.5 to 1 s, then the phase resets, so the key
        // flashes once a second.
        time += Time.deltaTime;
        if (time < 0.5f)
        {
            TipKeyRight.material.color = new Color(0.37f, 0.68f, 0.27f);
            TipKeyLeft.material.color = new Color(0.37f, 0.68f, 0.27f);
        }
        if (time > 0.5f && time < 1.0f)
        {
            TipKeyRight.material.color = Color.white;
            TipKeyLeft.material.color = Color.white;
        }
        if (time > 1.0f)
        {
            time = 0;
        }
    }

    //跟随音高初始化
    IEnumerator InitMaterial()
    {
        yield return new WaitForSeconds(0.02f);
        // Works on the note just played, since index has already advanced. justNum is that note's
        // finger minus one; e.g. note 5 gives 5 − 3 = 2, the marker that tipLighting turned on for
        // finger 3.
        int justNum = songNow[index - 1] - 1;
        if (songNow[index - 1] >= 3)
        {
            justNum = songNow[index - 1] - 3;
        }
        // Whitens all 14 keys in both rows, which clears the blink colour that tipLighting left
        // behind.
        for (int i = 0; i < 14; i++)
        {
            Use.transform.GetChild(i).GetChild(0).GetComponent<MeshRenderer>().material.color = Color.white;
        }
        if(HandID == "1")
        {
            MeshRenderer[] tiphand = HandRightHand.transform.GetChild(justNum).GetComponentsInChildren<MeshRenderer>();
            for(int i =0;i < tiphand.Length;i++)
            {
                tiphand[i].enabled = false;
            }
        }
        else if(HandID == "0")
        {
            MeshRenderer[] tiphand = HandLeftHand.transform.GetChild(justNum).GetComponentsInChildren<MeshRenderer>();
            for(int i=0;i< tiphand.Length;i++)
            {
                tiphand[i].enabled = false;
            }
        }
    }
    //进入曲目
    public void ChooseSong(int songNum)
    {
        // Only 1 and 2 start a song; any other number changes nothing, so the state stays
        // chooseSong and songNow stays unset.
        switch (songNum)
        {
            case 1:
                songNow = song1;
                //状态转换
                thisstate = PianoState.playing;
                Canvas.transform.GetChild(2).gameObject.SetActive(true);
                Canvas.transform.GetChild(3).gameObject.SetActive(true);
                Main.transform.GetChild(0).gameObject.SetActive(true);
                Main.transform.GetChild(1).gameObject.SetActive(true);
                TipAll.transform.GetChild(0).gameObject.SetActive(true);
                Canvas.transform.GetChild(1).gameObject.SetActive(false);
                Canvas.transform.GetChild(5).gameObject.SetActive(true);
                // Loads the score-sheet sprite for this song from Resources into puzi.
                puzi.sprite = Resources.Load("Piano/puzi/Star", typeof(Sprite)) as Sprite;
                ChangeHandMaterial();
                isstart = true;
                break;
            case 2:
                songNow = song2;
                //状态转换
                thisstate = PianoState.playing;
                Canvas.transform.GetChild(3).gameObject.SetActive(true);
                Canvas.transform.GetChild(2).gameObject.SetActive(true);
                Main.transform.GetChild(0).gameObject.SetActive(true);
                Main.transform.GetChild(1).gameObject.SetActive(true);
                TipAll.transform.GetChild(0).gameObject.SetActive(true);
                Canvas.transform.GetChild(1).gameObject.SetActive(false);
                Canvas.transform.GetChild(5).gameObject.SetActive(true);
                puzi.sprite = Resources.Load("Piano/puzi/birth", typeof(Sprite)) as Sprite;
                ChangeHandMaterial();
                isstart = true;
                break;
        }
    }

    /// <summary>
    /// Gives the two hand meshes under hand_leftandright_prefab opposite materials, Lucency and
    /// Entity, with the order set by HandID; any other HandID leaves them unchanged.
    /// </summary>
    private void ChangeHandMaterial()
    {
        if (HandID == "1")
        {
            HandMeshRenderer = GameObject.Find("hand_leftandright_prefab").transform.GetChild(0).GetChild(0).GetComponent<SkinnedMeshRenderer>();
            HandMeshRenderer.material = Lucency;
            HandMeshRenderer = GameObject.Find("hand_leftandright_prefab").transform.GetChild(1).GetChild(0).GetComponent<SkinnedMeshRenderer>();
            HandMeshRenderer.material = Entity;
        }
        else if (HandID == "0")
        {
            HandMeshRenderer = GameObject.Find("hand_leftandright_prefab").transform.GetChild(0).GetChild(0).GetComponent<SkinnedMeshRenderer>();
            HandMeshRenderer.material = Entity;
            HandMeshRenderer = GameObject.Find("hand_leftandright_prefab").transform.GetChild(1).GetChild(0).GetComponent<SkinnedMeshRenderer>();
            HandMeshRenderer.material = Lucency;
        }
    }

    //返回游戏
    public void back()
    {
        GameObject buttonSound = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(buttonSound, 1f));
        //发送分数给android
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // This report does not check isSendToAndroid, so the score is sent even when Update has
        // already reported it; makePauseUnity is called afterwards.
        jo.Call("sendToAndroidGameResult", index * 100 + 100);
        jo.Call("makePauseUnity");
    }

    //重玩游戏 保留手的选择
    public void reset()
    {
        GameObject buttonSound = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        StartCoroutine(waittime(buttonSound, 1f));
        // Reloads the scene by name, so every field of this component starts from its initial
        // value again.
        Application.LoadLevel("Piano New Scene 1");
    }

    //强制展示结算
    public void DropOut()
    {
        GameObject buttonSound = Instantiate(Resources.Load("ButtonSound")) as GameObject;
        // Opens the same panel child as an expired countdown; it sends nothing to Android, so
        // isSendToAndroid stays as it was.
        Canvas.transform.GetChild(4).GetChild(3).gameObject.SetActive(true);
        StartCoroutine(waittime(buttonSound, 1f));
        thisstate = PianoState.showresult;
    }

    /// <summary>
    /// Destroys the given object after the delay: 3 s for note prefabs and 1 s for button sounds.
    /// </summary>
    IEnumerator waittime(GameObject voice,float waittime)
    {
        yield return new WaitForSeconds(waittime);
        Destroy(voice);
    }

    /// <summary>
    /// Dips both keys of the note just played (index − 1) for 0.3 s. Lerp clamps its t, so the
    /// depth is −0.01 * min(Time.time / 70, 1); e.g. at Time.time 35 it is −0.005, and from 70 on
    /// it is the full −0.01.
    /// </summary>
    IEnumerator ButtonDrop()
    {
        GameObject buttonleft = Use.transform.GetChild(songNow[index - 1] + 6).gameObject;
        GameObject buttonright = Use.transform.GetChild(songNow[index - 1] - 1).gameObject;
        buttonleft.transform.GetChild(0).localPosition = new Vector3(0, 0, Mathf.Lerp(0, -1e-2f, Time.time / 70f));//琴键按下去
        buttonright.transform.GetChild(0).localPosition = new Vector3(0, 0, Mathf.Lerp(0, -1e-2f, Time.time / 70f));//琴键按下去
        yield return new WaitForSeconds(0.3f);
        buttonleft.transform.GetChild(0).localPosition = new Vector3(0, 0, 0);//回升
        buttonright.transform.GetChild(0).localPosition = new Vector3(0, 0, 0);//回升
    }

    /// <summary>
    /// Unity treats a yielded plain value as a wait of one frame, so this ends on the next frame
    /// without changing any state.
    /// </summary>
    IEnumerator ToLowerTouchFeedBack()
    {
        yield return 1e-5f;
    }
}
