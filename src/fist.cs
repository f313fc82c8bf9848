/*
 * Animates the right hand's finger bones curling on a repeating cycle. Start looks up fifteen
 * bones by name and fills a table from 0 to 180. About every 0.1 seconds, Update advances an index
 * through that table and wraps it to 0 after 180. Each frame, every bone's local rotation is then
 * set from the current angle times a per-bone factor. Each Lerp uses Time.time as t, which
 * Mathf.Lerp clamps to 1, so after the first second of play each bone takes its target directly.
 */
using UnityEngine;

public class fist : MonoBehaviour {
    private int angle;
    /// <summary>
    /// Seconds accumulated since the last table step; reset to 0 at each step.
    /// </summary>
    private float time;

    private int angleIndex;
    private int[] angleTable = new int[181];
    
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
    

    // Use this for initialization
    void Start()
    {
        // Each name must match a scene object; otherwise Find returns null, and the first Update
        // that touches that bone throws.
        thumb1 = GameObject.Find("thumb1_r");
        thumb2 = GameObject.Find("thumb2_r");
        thumb3 = GameObject.Find("thumb3_r");
        Debug.Log(thumb3);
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

        // angleTable[i] equals i, so angle always equals the index it was read from.
        for (int i = 0; i < 181;i++ )
        {
            angleTable[i] = i;
        }
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // Frame time sets the step length, so a sweep from 0 to 180 takes 181 steps of just over
        // 0.1 seconds, about 18 seconds, then jumps back to 0.
        if (time > 0.1f)
        {
            angle = angleTable[angleIndex];
            angleIndex++;
            if(angleIndex>180)
            {
                angleIndex = 0;
            }
           
            time = 0;
        }
        
        // Thumb bones scale all three axes, by 0.1 on the first and third and 0.2 on the second,
        // so angle 90 gives 9 and 18 degrees per axis.
        thumb1.transform.localEulerAngles = new Vector3(Mathf.Lerp(thumb1.transform.eulerAngles.x, 0.1f * angle, Time.time), Mathf.Lerp(thumb1.transform.eulerAngles.y, 0.1f * angle, Time.time), Mathf.Lerp(thumb1.transform.eulerAngles.z, 0.1f * angle, Time.time));
        thumb2.transform.localEulerAngles = new Vector3(Mathf.Lerp(thumb2.transform.eulerAngles.x, 0.2f * angle, Time.time), Mathf.Lerp(thumb2.transform.eulerAngles.y, 0.2f * angle, Time.time), Mathf.Lerp(thumb2.transform.eulerAngles.z, 0.2f * angle, Time.time));
        thumb3.transform.localEulerAngles = new Vector3(Mathf.Lerp(thumb3.transform.eulerAngles.x, 0.1f * angle, Time.time), Mathf.Lerp(thumb3.transform.eulerAngles.y, 0.1f * angle, Time.time), Mathf.Lerp(thumb3.transform.eulerAngles.z, 0.1f * angle, Time.time));
        
        // The other fingers drive only local Z, at half the angle, so angle 180 gives 90 degrees;
        // x is zeroed and y is held at a constant each frame.
        index1.transform.localEulerAngles = new Vector3(0, -5.2f, Mathf.Lerp(index1.transform.eulerAngles.z, 0.5f * angle, Time.time));
        index2.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(index2.transform.localEulerAngles.z, 0.5f * angle, Time.time));
        index3.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(index3.transform.localEulerAngles.z, 0.5f * angle, Time.time));
        middle1.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(middle1.transform.eulerAngles.z, 0.5f * angle, Time.time));
        middle2.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(middle2.transform.localEulerAngles.z, 0.5f * angle, Time.time));
        middle3.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(middle3.transform.localEulerAngles.z, 0.5f * angle, Time.time));
        ring1.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(ring1.transform.eulerAngles.z, 0.5f * angle, Time.time));
        ring2.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(ring2.transform.localEulerAngles.z, 0.5f * angle, Time.time));
        ring3.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(ring3.transform.localEulerAngles.z, 0.5f * angle, Time.time)); 
        pink1.transform.localEulerAngles = new Vector3(0, 9.8744f, Mathf.Lerp(pink1.transform.eulerAngles.z, 0.5f * angle, Time.time));
        pink2.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(pink2.transform.localEulerAngles.z, 0.5f * angle, Time.time));
        pink3.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(pink3.transform.localEulerAngles.z, 0.5f * angle, Time.time)); 
    }
}
