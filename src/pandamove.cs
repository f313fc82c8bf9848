/*
 * Moves a panda image left or right from finger readings supplied by the hosting Android activity.
 * Each frame the four non-thumb angles are averaged into displacement, which sets the speed and
 * direction. The panda plays left or right frame sequences while moving and shows a still texture
 * when it has reached the matching spot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class pandamove : MonoBehaviour {

	public  float  displacement;
	void Start () 
	{
		pandaMain = GetComponent<RawImage> ();
	}
	
	private int pandaMoveNum = 1;
	private float pandaMoveNumTime;
	enum PandaState{left,stay,right}  ;
	private PandaState pandastate;
	private RawImage pandaMain;
	private float speed = 0.1f;
	private float JustData;
	private float movespeed;
	private string[] fingerAngle = new string[5];
	private float displacementJust ;
	void Update () 
	{
		
		// The coroutine body runs up to its first yield inside StartCoroutine, so displacement is
		// refreshed in this frame before it is used below.
		StartCoroutine (CheckPandaMove());
		switch (pandastate) 
		{
			case PandaState.left:
			pandaMain.texture = Resources.Load("Panda/PandaMove/Left"+pandaMoveNum) as Texture;
			pandaMoveNumTime += Time.deltaTime;
			// The interval between frames is 0.8 divided by the speed clamped to 2..4: 0.4 s when
			// slow and 0.2 s at speed 4 or more.
			if (pandaMoveNumTime > (0.8f / Mathf.Clamp (Mathf.Abs(movespeed), 2f, 4f))) 
			{
				pandaMoveNum++;
				pandaMoveNumTime = 0;
			}
			// Frames cycle through 1 to 7, and reaching 8 wraps back to 1.
			if (pandaMoveNum >= 8)  
			{
				pandaMoveNum = 1;
			}
				break;
			case PandaState.stay:
				pandaMain.texture = Resources.Load("Panda/PandaMove/stay") as Texture;
				break;
			case PandaState.right:
				pandaMain.texture = Resources.Load("Panda/PandaMove/Right"+pandaMoveNum) as Texture;
				pandaMoveNumTime += Time.deltaTime;
				if (pandaMoveNumTime > (0.8f / Mathf.Clamp (Mathf.Abs(movespeed), 2f, 4f))) 
				{
					pandaMoveNum++;
					pandaMoveNumTime = 0;
				}
				if (pandaMoveNum >= 8)  
				{
					pandaMoveNum = 1;
				}
				break;
			default:
				break;
		}

		// The position x is mapped onto the displacement scale, and both sides are rounded in
		// tens. For example, displacement 120 gives 12, which matches x from about 1325 to 1477.
		if (Mathf.Round(float.Parse (((this.transform.position.x + 420.25)/ (15.175f)/10).ToString())) == Mathf.Round(float.Parse ((displacement / 10f).ToString()))) 
		{
			pandastate = PandaState.stay;
			movespeed = 0;
		}
		else 
		{
			if (displacement >= 90f) 
			{
				pandastate = PandaState.right;
			}
			else 
			{
				pandastate = PandaState.left;
			}
			// Speed is proportional to the distance from 90: 150 gives about 4.67 units per frame
			// to the right, 30 gives about 4.67 to the left.
			movespeed = (displacement - 90f)/90f*7f;
		}
		
		this.transform.Translate (Vector3.right * movespeed);
		// Outside the range 35 to 1856, x is pinned to the edge, and y and z are reset to 160 and
		// 0.
		if (this.transform.position.x <= 35) 
		{
			this.transform.position = new Vector3 (35, 160, 0);
		}
		if (this.transform.position.x > 1856) 
		{
			this.transform.position = new Vector3 (1856, 160, 0);
		}
		}
	IEnumerator CheckPandaMove()
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		fingerAngle = jo.Call<string[]>("getFingerArray"); 
		// Readings 1 to 4 are averaged and the thumb is left out, then the result is clamped to
		// 30..150.
		displacement = (float.Parse(fingerAngle[1])+float.Parse(fingerAngle[2])+float.Parse(fingerAngle[3])+float.Parse(fingerAngle[4]))/4 ;
		if(displacement<30){displacement = 30;}
		if(displacement>150.0){displacement=150;}

		yield return new WaitForSeconds(0.001f);
	}
}
