/*
 * Provides button handlers for a gesture screen. Each gesture handler writes one GestureType into
 * the animatorControll on HandController, asks it to apply that gesture with CheckGesture and
 * clears its isStart flag. ExerciseAll hands it a fixed sequence instead. PressStop toggles
 * isStartToLower while pausing or resuming game time and locking or unlocking every button under
 * the object named ALL.
 */
using UnityEngine;
using UnityEngine.UI;
public class passivityClick : MonoBehaviour {
    /// <summary>
    /// Found on HandController in Start; every handler uses it, so that object must exist and be
    /// active at start.
    /// </summary>
    private animatorControll animator;
    public Text PressStopText;
    GameObject AllGesture;
    /// <summary>
    /// Child count of ALL, read once in Start; children added later are not locked or unlocked by
    /// PressStop.
    /// </summary>
    int max;
    // Use this for initialization
    void Start () {
        animator = GameObject.Find("HandController").GetComponent<animatorControll>();

        AllGesture= GameObject.Find("ALL");
        max = AllGesture.transform.childCount;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Each gesture handler sets the gesture before calling CheckGesture, so the call acts on the
    /// new value, and then clears isStart.
    /// </summary>
    public void CylindricalGrab()
    {
        animator.NowGesture = GestureType.CylindricalGrab;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void SphericalGrab()
    {
        animator.NowGesture = GestureType.SphericalGrab;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void ThumbIndex()
    {
        animator.NowGesture = GestureType.ThumbIndex;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void ThumbMiddle()
    {
        animator.NowGesture = GestureType.ThumbMiddle;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void ThumbRing()
    {
        animator.NowGesture = GestureType.ThumbRing;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void ThumbPinky()
    {
        animator.NowGesture = GestureType.ThumbPinky;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void Fist()
    {
        animator.NowGesture = GestureType.Fist;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void ThreeFingersGrab()
    {
        animator.NowGesture = GestureType.ThreeFingersGrab;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void FiveFingersGrab()
    {
        animator.NowGesture = GestureType.FiveFingersGrab;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void StretchIndex()
    {
        animator.NowGesture = GestureType.StretchIndex;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void StretchMiddle()
    {
        animator.NowGesture = GestureType.StretchMiddle;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void StretchRing()
    {
        animator.NowGesture = GestureType.StretchRing;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void StretchPinky()
    {
        animator.NowGesture = GestureType.StretchPinky;
        animator.CheckGesture();
        animator.isStart = false;
    }


    public void StretchFourFingers()
    {
        animator.NowGesture = GestureType.StretchFourFingers;
        animator.CheckGesture();
        animator.isStart = false;
    }
    public void ExerciseAll()
    {
        // Fifteen entries, starting and ending with Fist; the list is stored on the animator and
        // also passed to ExerciseALL.
        animator.NowGestureALL = new GestureType[] { GestureType.Fist, GestureType.ThumbIndex, GestureType.ThumbMiddle, GestureType.ThumbRing, GestureType.ThumbPinky, GestureType.StretchIndex, GestureType.StretchMiddle, GestureType.StretchRing, GestureType.StretchPinky, GestureType.StretchFourFingers, GestureType.SphericalGrab, GestureType.CylindricalGrab, GestureType.ThreeFingersGrab, GestureType.FiveFingersGrab, GestureType.Fist};
        animator.ExerciseALL(animator.NowGestureALL);
    }
    public void PressStop()
    {
        // Flips isStartToLower first, so the branch below follows the new value: true resumes and
        // false pauses.
        animator.isStartToLower = !animator.isStartToLower;
        if (animator.isStartToLower)
        {  
        // Time.timeScale 1 restores normal speed, and every button under ALL becomes clickable
        // again; each child must carry a Button component, or GetComponent returns null.
        Time.timeScale = 1;
            PressStopText.text = "暂停";
            for (int i = 0; i < max; i++)
            {
                Button button = AllGesture.transform.GetChild(i).GetComponent<Button>();
                button.interactable = true; 
            }
        }
        else
        { 
        // Time.timeScale 0 stops scaled time, freezing anything driven by it, and every button
        // under ALL stays non-interactable until the next call.
        Time.timeScale = 0;
            PressStopText.text = "开始";
            for (int i = 0; i < max; i++)
            {
                Button button = AllGesture.transform.GetChild(i).GetComponent<Button>();
                button.interactable = false;
            }
        }
    }

  
}
