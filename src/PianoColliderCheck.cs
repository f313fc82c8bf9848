/*
 * Responds to a trigger on one piano key. A collider tagged "finger" plus the song's expected tip
 * number counts as a correct press. It sends a feedback array to the Android activity, spawns the
 * current note's sound for three seconds, advances song.index, refreshes the song materials and
 * starts a 0.6-second press animation in Update. Any other collider spawns the "Wrong" prefab for
 * one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PianoColliderCheck : MonoBehaviour {
    TipMove1 song;
    GameObject mistake;
    GameObject tipAll;
    int index;

    public GameObject Use;//使用的物体
    private float keymovetime;
    private float keyposition_y;
    private float Otherkeyposition_y;
    private bool isStartKeyMove;

    // Use this for initialization
    void Start () {
        song=GameObject.Find("TipAll").GetComponent<TipMove1>();
        tipAll = GameObject.Find("TipAll");
        keyposition_y = this.transform.GetChild(0).transform.localPosition.y;
    }
	
	// Update is called once per frame
	void Update () {
        if (isStartKeyMove)
        {
            keymovetime += Time.deltaTime;
            // The Lerp factor is Time.time/70, clamped to 1, so the depth depends on the time
            // since startup rather than the time since the press; after 70 s it is the full -0.01.
            this.transform.GetChild(0).localPosition = new Vector3(0f,0f, Mathf.Lerp(0f,-0.01f, Time.time / 70f));
            // index is one-based, taken from the finger tag, so "finger3" selects child 2 of Use.
            Transform other = Use.transform.GetChild(index - 1).GetChild(0);
            Otherkeyposition_y = other.localPosition.z;
            other.localPosition = new Vector3(other.localPosition.x, other.localPosition.y, Mathf.Lerp(0f,-0.01f, Time.time / 70f));
            if (keymovetime > 0.6f)
            {
                this.transform.GetChild(0).localPosition = new Vector3(0f, 0f, 0f);
                other.localPosition = new Vector3(0f, 0f, 0f);
                keymovetime = 0;
                isStartKeyMove = false;
            }
        }
    }
	void OnTriggerEnter(Collider other)
	{ 

        if (other.tag=="finger"+song.tipRight)
		{ 
			StartCoroutine (ToLowerTouchFeedBack());
            // Substring(6, 1) reads the single character after the six letters of "finger"; a tag
            // shorter than seven characters or without a digit there makes this throw, in both
            // branches.
            index = int.Parse(other.tag.Substring(6, 1));
            GameObject go =(GameObject)Instantiate(Resources.Load("pressVoice" + song.songNow[song.index]));
            go.transform.parent = GameObject.Find("voice").transform;
            isStartKeyMove = true;
            StartCoroutine(waittime(go,3f));
            song.index++;
            song.InitMaterial();
            Debug.Log(song.index+"*******");
        }

        else 
        {
            Debug.Log(other.name);
            GameObject go = (GameObject)Instantiate(Resources.Load("Wrong"));
            StartCoroutine(waittime(go,1f));
            index = int.Parse(other.tag.Substring(6, 1));

        }
	}

	IEnumerator ToLowerTouchFeedBack ()
	{
		float[] Touchfeedback = new float[5];
		// Only the entry for the expected finger (tipRight 1–5 maps to indices 0–4) is set to 175;
		// the other four stay 0.
		Touchfeedback [song.tipRight-1] = 175;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");  
        jo.Call("ToLowerTouchFeedBack", Touchfeedback);
        yield return 0.00001f;
	}
    /// <summary>
    /// Destroys the given object after the given delay; it is used for both the note sound and the
    /// "Wrong" prefab.
    /// </summary>
    IEnumerator waittime(GameObject voice, float waittime)
    {
        yield return new WaitForSeconds(waittime);
        Destroy(voice);
    }
	void OnTriggerExit(Collider other)
	{
		Debug.Log (index);
    }
}
