/*
 * Runs a timed grab exercise on the right hand rig. Update counts down 60 seconds and shows the
 * remainder; once 2 seconds have passed, it shows the chat panel and dispatches on state every
 * frame. The switch keeps several things in line: the robot Animator's integer parameter State,
 * the chat text, the spawned object's ColliderCheck.move flag and the hand position. MoveTarget
 * and ReturnBack ease the hand toward fixed points before handing the state on. AddGrade only
 * updates the score label.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the right hand through a cycle kept in state: 4 spawns a random object, 1 replays the
/// bend sequence, 2 moves the hand toward targetPos, 3 moves it back to sourcePos. ColliderCheck
/// sets state 2 when the pick completes and 3 when the object is dropped at the target.
/// </summary>
public class fisttestmove : MonoBehaviour
{
    int angle;
    /// <summary>
    /// time paces the bend sequence. time1 counts up from the start and is never reset, so after 2
    /// s the state block runs on every frame.
    /// </summary>
    float time, time1;
    int angleIndex;
    GameObject thumb1, index1, middle1, pink1, ring1;
    GameObject thumb2, index2, middle2, pink2, ring2;
    GameObject thumb3, index3, middle3, pink3, ring3;
    float index1x, index1y, index1z;
    float middle1x, middle1y, middle1z;
    float ring1x, ring1y, ring1z;
    float pink1x, pink1y, pink1z;
    float thumb1x, thumb1y, thumb1z;
    public bool isCanPick;
    int sampleIndex;
    public GameObject[] things;
    int[] angleTable = new int[180];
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
    fisttestmove fist;
    GameObject hand;
    /// <summary>
    /// sourcePos is the hand position captured in Start, and ReturnBack heads back to it.
    /// </summary>
    Vector3 sourcePos, sourceThingPos;
    ColliderCheck sourceThing;
    /// <summary>
    /// Countdown in seconds. Once it drops below 0, Update returns before doing anything else,
    /// which freezes the exercise.
    /// </summary>
    float backtime = 60;
    public GameObject robot;
    public Animator robotAnimator;
    /// <summary>
    /// The field is public, so other components can move the cycle on. This class starts it at 4
    /// and itself sets only 1 and 4.
    /// </summary>
    public int state = 4;
    /// <summary>
    /// Fixed world position that MoveTarget eases the hand toward.
    /// </summary>
    Vector3 targetPos = new Vector3(5.8f, 1.28f, 2.72f);
    string chat1 = "现在，请将您的手尝试着握拳。";
    string chat2 = "对了，就是这样。现在您尝试着慢慢伸展你的手。";
    string chat3 = "耶！你抓到了！恭喜你获得了100分。";
    Text chatlabel;
    private Text grade;
    private Text timelable;
    private int gradeNum;
    // Start is called before the first frame update
    void Start()
    {
        thumb1 = GameObject.Find("thumb1_r");
        thumb2 = GameObject.Find("thumb2_r");
        thumb3 = GameObject.Find("thumb3_r");
        index1 = GameObject.Find("index1_r");
        index2 = GameObject.Find("index2_r");
        index3 = GameObject.Find("index3_r");
        middle1 = GameObject.Find("middle1_r");
        middle2 = GameObject.Find("middle2_r");
        middle3 = GameObject.Find("middle3_r");
        pink1 = GameObject.Find("pinky2_r");
        pink2 = GameObject.Find("pinky3_r");
        pink3 = GameObject.Find("pinky4_r");
        ring1 = GameObject.Find("ring1_r");
        ring2 = GameObject.Find("ring2_r");
        ring3 = GameObject.Find("ring3_r");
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
        // The hand has to be found by name here, because sourcePos and every later move depend on
        // it.
        hand = GameObject.Find("hand_right_prefab");
        sourceThingPos = new Vector3(6.9f, 1.0f, 1.7f);
        sourcePos = hand.transform.position;
        // This replaces any Animator assigned in the Inspector with the one on robot, so robot
        // must be set.
        robotAnimator = robot.GetComponent<Animator>();
        timelable = GameObject.Find("timeText").GetComponent<Text>();
        
        for (int i = 0; i < 180; i++)
        {
            angleTable[i] = i;
        }
    }

    // Update is called once per frame
    void Update()
    {
        backtime -= Time.deltaTime;
        //完成时间，时间到，跳出程序
        Debug.Log(state);
        if (backtime < 0)
        {
            Debug.Log("ending");
            return;
        }
        // The cast truncates: 59.7 seconds left shows as 59.
        timelable.text = "剩余时间：" + ((int)backtime).ToString();
        time1 += Time.deltaTime;
        if (time1 > 2)
        {
            // After the 2 s mark this lookup runs every frame, and it turns on the first child of
            // the chat object.
            GameObject chat = GameObject.Find("chat");
            chat.transform.GetChild(0).gameObject.SetActive(true);
            chatlabel = GameObject.Find("chatText").GetComponent<Text>();
                    Debug.Log(state);
            switch (state)
            {
                case 1:
                    TheSameAs();
                    break;
                case 2:

                    robotAnimator.SetInteger("State", 2);
                    chatlabel.text = chat2;
                    MoveTarget(hand.transform.position);
                    break;
                case 3:
                    robotAnimator.SetInteger("State", 3);
                    chatlabel.text = chat3;
                    ReturnBack(hand.transform.position);
                    break;
                case 4:
                    // time1 is already above 2 whenever this case runs, so the check passes. An
                    // object spawns on the first frame in state 4, and state becomes 1 at once, so
                    // there is no second spawn until ReturnBack sets 4 again.
                    time1 += Time.deltaTime;
                    if (time1 > 2)
                    {
                        // Random.Range with int arguments excludes the upper bound, so every
                        // element can be chosen. With an empty array, Range returns 0 and the
                        // indexing throws.
                        GameObject go = Instantiate(things[Random.Range(0, things.Length)]);
                        // The spawned object's ColliderCheck is kept so MoveTarget and ReturnBack
                        // can set its move flag.
                        sourceThing = go.GetComponent<ColliderCheck>();

                        robotAnimator.SetInteger("State", 1);
                        chatlabel.text = chat1;
                        state = 1;
                    }
                    break;

            }
        }


    }

    /// <summary>
    /// Plays one step of the sequence per 0.1 s on all five fingers. The index is read before the
    /// wrap check, so sampleIndex reaches 112 once per cycle and then starts again at 0.
    /// </summary>
    private void TheSameAs()
    {
        time += Time.deltaTime;
        if (time > 0.1f)
        {
            sampleIndex++;
            time = 0;
        }
        angle = bendSamples[sampleIndex];
        if (sampleIndex > 111)
        {
            sampleIndex = 0;
        }
        // Every finger bends here on each call; the thumb uses only its second and third bones.
        thumb2.transform.localEulerAngles = new Vector3(0.13f * angle, -0.3f * angle, 0.08f * angle);
        thumb3.transform.localEulerAngles = new Vector3(0, 0, 0.3f * angle);
        index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, 0.5f * angle, Time.time));
        index2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
        index3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);

        middle1.transform.localEulerAngles = new Vector3(middle1x, middle1y, Mathf.Lerp(middle1z, 0.5f * angle, Time.time / 1));
        middle2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
        middle3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);
        ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, 0.5f * angle, Time.time / 1));
        ring2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
        ring3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);
        pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, 0.5f * angle, Time.time / 1));
        pink2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * angle);
        pink3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * angle);
    }
    /// <summary>
    /// 复位
    /// </summary>
    /// <param name="pos"></param>
    private void ReturnBack(Vector3 pos)
    {
        // Each call covers 10% of the remaining distance. For example, going from x 5.8 toward a
        // source x of 0, the steps give 5.22, then 4.698.
        hand.transform.position = new Vector3(Mathf.Lerp(pos.x, sourcePos.x, 0.1f), Mathf.Lerp(pos.y, sourcePos.y, 0.1f), Mathf.Lerp(pos.z, sourcePos.z, 0.1f));
        // Vector3 == compares approximately, so this turns true only when the 10% step is too
        // small to register, about when the hand is within 0.0001 of sourcePos. Only then is move
        // cleared and state set to 4.
        if (hand.transform.position == pos)
        {
            Debug.Log("我也到了");
            sourceThing.move = false;
            state = 4;
        }
    }

    private void MoveTarget(Vector3 pos)
    {
        // The same 10% easing, toward targetPos; from a start x of 0 the hand reaches 0.58, then
        // 1.102.
        hand.transform.position = new Vector3(Mathf.Lerp(pos.x, targetPos.x, 0.1f), Mathf.Lerp(pos.y, targetPos.y, 0.1f), Mathf.Lerp(pos.z, targetPos.z, 0.1f));
        if (hand.transform.position == pos)
        {
            Debug.Log("我到了");

            sourceThing.move = true;
            // On arrival, move is set on the spawned object and state returns to 1, which replays
            // the bend sequence.
            state = 1;
        }
    }
    public void AddGrade()
    {
        // The score grows by 100 per call with no cap. The label is found by name on each call, so
        // a "grade" object must exist at that moment.
        gradeNum += 100;
        grade = GameObject.Find("grade").GetComponent<Text>();
        grade.text = "您的得分:" + gradeNum.ToString();

    }
}
