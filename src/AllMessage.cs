/*
 * Holds one pending finger rotation and performs it over several frames. Another script sets
 * FingerNum and FingerRotate, then sets IsReceive. Update first picks child FingerNum of hand_l
 * and records its Z angle. On later frames Move turns that finger one degree per frame until the
 * amount turned reaches the magnitude of FingerRotate. Finishing clears IsReceive.
 */
using UnityEngine;

public class AllMessage : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    private static AllMessage instance;
    public static AllMessage Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }
    private int id;
    public int Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    private float size;
    public float Size
    {
        get
        {
            return size;
        }
        set
        {
            size = value;
        }
    }
    private int fingerNum;
    public int FingerNum
    {
        get
        {
            return fingerNum;
        }
        set
        {
            fingerNum = value;
        }
    }
    private int fingerRotate;

    public int FingerRotate
    {
        get
        {
            return fingerRotate;
        }
        set
        {
            fingerRotate = value;
        }
    }

    private GameObject finger;
    /// <summary>
    /// The finger's Z euler angle at selection, which Move measures the turned amount against.
    /// </summary>
    private float fingerZ;
    private bool isReceive = false;

    public bool IsReceive
    {
        get
        {
            return isReceive;
        }

        set
        {
            isReceive = value;
        }
    }

    /// <summary>
    /// isSelect true means the next request must first pick a finger; isRotate true means Move runs
    /// each frame.
    /// </summary>
    private bool isRotate = false;
    private bool isSelect = true;
	// Use this for initialization
	void Start () {
        instance = this;
    }
	
	// Update is called once per frame
	void Update () {
        Debug.Log(isReceive);
        if (IsReceive == true)
        {
            Debug.Log("我要开始了");
            if (isSelect == true)
            {
                // Each case returns, so rotation starts on the frame after selection; a FingerNum
                // outside 0 to 4 selects nothing, and with isRotate false the request stays
                // pending without turning anything.
                switch (FingerNum)
                {
                    case (0):
                        finger = GameObject.Find("hand_l").transform.GetChild(0).gameObject;
                        fingerZ = finger.transform.eulerAngles.z;
                        isSelect = false;
                        isRotate = true;
                        return;
                    case (1):
                        finger = GameObject.Find("hand_l").transform.GetChild(1).gameObject;
                        fingerZ = finger.transform.eulerAngles.z;
                        isSelect = false;
                        isRotate = true;
                        return;
                    case (2):
                        finger = GameObject.Find("hand_l").transform.GetChild(2).gameObject;
                        fingerZ = finger.transform.eulerAngles.z;
                        isSelect = false;
                        isRotate = true;
                        return;
                   case (3):
                        finger = GameObject.Find("hand_l").transform.GetChild(3).gameObject;
                        fingerZ = finger.transform.eulerAngles.z;
                        isSelect = false;
                        isRotate = true;
                        return;
                        case (4):
                        finger = GameObject.Find("hand_l").transform.GetChild(4).gameObject;
                        fingerZ = finger.transform.eulerAngles.z;
                        isSelect = false;
                        isRotate = true;
                        return;
                    default: break;
                }
            }
            if (isRotate == true)
            {
              Move();          
            }
        }
	}

    void Move()
    {
        // Integer division gives the sign of FingerRotate, so the finger turns 1 degree per frame
        // about its local Z; FingerRotate must be nonzero, because zero makes this division throw.
        finger.transform.Rotate(Vector3.forward * (FingerRotate / Mathf.Abs(FingerRotate)));

        // Ends when the Z change since selection, measured across the 0/360 wrap, reaches the
        // requested size.
        if (Mathf.Abs(Mathf.DeltaAngle(fingerZ, finger.transform.eulerAngles.z))>= Mathf.Abs(FingerRotate))
        {
            // Example: with FingerRotate 30 and fingerZ 350, this branch runs once Z reads 20,
            // since DeltaAngle(350, 20) is 30.
            finger.transform.Rotate(Vector3.forward * -1);
            // Restoring isSelect along with clearing IsReceive lets the next request pick a finger
            // again.
            IsReceive = false;
            isSelect = true;
            isRotate = false;
            Debug.Log("旋转结束");

        }
    }
}
