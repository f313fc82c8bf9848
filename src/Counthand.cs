/*
 * Plays a fixed finger-bending sequence on a left-hand rig. Start finds each finger's three joints
 * by name and saves the local Euler angles of each finger's first joint. Update advances a step
 * index on a timer and passes that step's finger number and angle to CounterFinger, which poses
 * that finger's joints. Once istrigger is set from outside, CounterFinger stops changing any
 * joint, so the hand holds its last pose.
 */
using UnityEngine;

public class Counthand : MonoBehaviour {

	GameObject thumb1,index1, middle1, pink1,ring1;
	GameObject thumb2, index2, middle2, pink2, ring2;
	GameObject thumb3, index3, middle3, pink3, ring3;

	/// <summary>
	/// Saved first-joint angles keep each finger's rest x and y, and the base for its z, so only
	/// the bend axis changes.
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

    /// <summary>
    /// Entries at the same index here and in countfingerangel give the finger to move and its
    /// rotation. Only values 1 and 4 appear,
    /// so only the thumb and ring finger animate.
    /// </summary>
    int[] countfinger = { 1, 4,1,4,1,4,1,4,1,4,1,4,1,4,1,4,1,4,1,4,1,4,1,4,1,4,1,4,1,4};
    int[] countfingerangel = {0,0,10,10,15,20,20,30,25,40,30,50,35,60,70,70,80,80,90,90,100,100,110,110,120,120,130,130,140,140};
	int fingNumNow;
	int rotateAngelNow = 0;
	/// <summary>
	/// Seconds since the last step. It is reset to 0 on each advance, so any time left over beyond
	/// 0.02 is dropped.
	/// </summary>
	float time;
    int stepIndex;
   public  bool istrigger;

	// Use this for initialization
	void Start () {
		// GameObject.Find only finds active objects, so a missing or inactive joint leaves its
		// field null and the transform reads below throw.
		thumb1 = GameObject.Find ("thumb1_l");
        thumb2 = GameObject.Find("thumb2_l");
        thumb3 = GameObject.Find("thumb3_l");


        index1 = GameObject.Find ("index1_l");
        index2 = GameObject.Find("index2_l");
        index3 = GameObject.Find("index3_l");
        middle1 = GameObject.Find ("middle1_l");
        middle2 = GameObject.Find("middle2_l");
        middle3 = GameObject.Find("middle3_l");
        // The pinky fields take pinky2_l to pinky4_l, one joint further along than the other
        // fingers' 1 to 3.
        pink1 = GameObject.Find("pinky2_l");
        pink2 = GameObject.Find("pinky3_l");
        pink3 = GameObject.Find("pinky4_l");
        ring1 = GameObject.Find ("ring1_l");
        ring2 = GameObject.Find("ring2_l");
        ring3 = GameObject.Find("ring3_l");

        // Only the first joint of each finger is saved; CounterFinger sets the second and third
        // joints absolutely, with zero on the axes it does not bend.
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


    }
	
	// Update is called once per frame
	void Update () {
        // Moves one step per frame at most, and only after more than 0.02 seconds, so the 30
        // steps take at least 0.6 seconds and then hold on the last one.
        time = time + Time.deltaTime;
        if (time> 0.02f)
        {
            stepIndex++;
            time = 0;
        }
        // Clamping keeps the index inside both tables, which must stay the same length; after the
        // last step the final entry is re-applied every frame.
        if (stepIndex>= countfinger.Length)
        {
            stepIndex = countfinger.Length - 1;
        }
        fingNumNow = countfinger[stepIndex];
        rotateAngelNow = countfingerangel[stepIndex];
        CounterFinger(fingNumNow, rotateAngelNow);
	}

    void CounterFinger(int fingnum, int rotateAngelNow)
    {
		Debug.Log (fingnum);
		// Nothing in this class sets istrigger back to false, so once it is true the steps keep
		// counting but no joint moves again.
		if (!istrigger) {
			switch (fingnum) {

				case 1:
                     // Mathf.Lerp clamps its t to 0..1, so with Time.time as t the full offset
                     // applies once the game has run one second. At step 10 (finger 1, angle 30),
                     // thumb1 z becomes thumb1z + 3, thumb2 gets (3.6, -7.2, 7.8) and thumb3 z
                     // gets 6.
                     thumb1.transform.localEulerAngles = new Vector3(thumb1x, thumb1y, thumb1z + Mathf.Lerp(0, 0.1f * rotateAngelNow, Time.time));
                     thumb2.transform.localEulerAngles = new Vector3(0.12f * rotateAngelNow, -0.24f * rotateAngelNow, 0.26f * rotateAngelNow);
                     thumb3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * rotateAngelNow);
                     break;

				case 2:
                    index1.transform.localEulerAngles = new Vector3(index1x, index1y, Mathf.Lerp(index1z, 0.4f * rotateAngelNow, Time.time));
                    index2.transform.localEulerAngles = new Vector3(0,0, Mathf.Lerp(index2.transform.position.z, 0.4f * rotateAngelNow, Time.time));
                    index3.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(index3.transform.position.z, 0.1f * rotateAngelNow, Time.time));
                     break;

				case 3:
					middle1.transform.localEulerAngles = new Vector3 (middle1x,middle1y, Mathf.Lerp (middle1z, 0.4f * rotateAngelNow, Time.time/1f));
                     middle2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * rotateAngelNow);
                     middle3.transform.localEulerAngles = new Vector3(0, 0, 0.1f * rotateAngelNow);
                     break;

				case 4:
                    // At step 11 (finger 4, angle 50), ring1 z reaches 20 after the first second,
                    // ring2 z is 20 and ring3 z is 10.
                    ring1.transform.localEulerAngles = new Vector3(ring1x, ring1y, Mathf.Lerp(ring1z, 0.4f * rotateAngelNow, Time.time / 1f));
                    ring2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * rotateAngelNow);
                    ring3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * rotateAngelNow);
                    break;

				case 5:
                    pink1.transform.localEulerAngles = new Vector3(pink1x, pink1y, Mathf.Lerp(pink1z, 0.4f * rotateAngelNow, Time.time / 1f));
                    pink2.transform.localEulerAngles = new Vector3(0, 0, 0.4f * rotateAngelNow);
                    pink3.transform.localEulerAngles = new Vector3(0, 0, 0.2f * rotateAngelNow);
                    break;

            }

        }
	

    }

}
