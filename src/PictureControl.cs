/*
 * Drives a step-by-step finger assessment screen. ActivityState chooses between single-finger
 * flexion prompts (SceneState 1 to 5), thumb-opposition prompts (SceneState 1 to 4) and a results
 * view, and each frame writes the matching instruction and cycles the illustration sprites. Both
 * state fields are only read here. In the results state it marks the PASassesstest component on
 * the same GameObject as ended, reveals resultUI's children one per second while filling in five
 * angles, and then passes those five floats once to the Android activity.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PictureControl : MonoBehaviour {
    /// <summary>
    /// Sprites in groups of three per SceneState, read at pictureIndex + (SceneState - 1) * 3.
    /// SceneState 5 therefore needs at least 15 entries.
    /// </summary>
    public Sprite[] finger;
    public Image Now;
    public Text tiptext;
    

    PASassesstest instance;

    private string Fisttip = "请将您的手尽量往里弯曲做握拳动作，如图所示";
    private string thumbtip = "请将您的大拇指尽力往里弯曲，如图所示";
    private string indextip = "请将您的食指尽力往里弯曲，如图所示";
    private string middletip = "请将您的中指尽力往里弯曲，如图所示";
    private string ringtip = "请将您的无名指尽力往里弯曲，如图所示";
    private string pinkytip = "请将您的小拇指尽力往里弯曲，如图所示";
    private string indexCount = "请将您的大拇指和食指尽力对指，如图所示";
    private string middleCount = "请将您的大拇指和中指尽力对指，如图所示";
    private string ringCount = "请将您的大拇指和无名指尽力对指，如图所示";
    private string pinkyCount = "请将您的大拇指和小拇指尽力对指，如图所示";

	public int SceneState=1;
	public int ActivityState=1;


	/// <summary>
	/// The five angles parsed in Result and passed to Android in a single call.
	/// </summary>
	private float[] SendresultAngel=new float[5];
 

    public ArrayList resultAngel=new ArrayList();// 五个FloatList数据
    private float time;

    /// <summary>
    /// Cycles through 0, 1 and 2 within the current scene's group of three sprites.
    /// </summary>
    private int pictureIndex=0;

	/// <summary>
	/// Next child of resultUI to reveal. It stops at 7.
	/// </summary>
	int resultIndex = 0;

    public Text nowTestFinger;
    private float time1;

	private AndroidJavaClass jc;
	private AndroidJavaObject jo;
 

	/// <summary>
	/// Stays true until the angles have been sent.
	/// </summary>
	bool isSendToAndroid=true;


	// Use this for initialization
	void Start () {
		instance=gameObject.GetComponent<PASassesstest>();
	}
	
	// Update is called once per frame
	void Update () {
		// Values outside the listed cases do nothing, leaving the last text and sprite on screen.
		switch (ActivityState)
		{
		case 1:
			switch (SceneState)
			{
			case 1:
				tiptext.text = thumbtip;
				changeImage ();
				break;
			case 2:
				tiptext.text = indextip;
				changeImage ();
				break;
			case 3:
				tiptext.text =middletip;
				changeImage ();
				break;
			case 4:
				tiptext.text = ringtip;
				changeImage ();
				break;
			case 5:
				tiptext.text = pinkytip;
				changeImage ();
				break;	
			}
			break;
		case 2:
			switch (SceneState)
			{
			case 1:
				tiptext.text = indexCount;
				changeImage ();
				break;
			case 2:
				tiptext.text = middleCount;
				changeImage ();
				break;
			case 3:
				tiptext.text = ringCount;
				changeImage ();
				break;
			case 4:
				tiptext.text = pinkyCount;
				changeImage ();
				break;
				}
			break;

		case 3:
			// Set again on every frame while in the results state.
			instance.isEnd=true;
			Result();

			break;
		default:
			break;
		}
	
	}


	void Result(){

		// Looked up every frame. Children 0 through 7 are revealed, so resultUI needs at least
		// eight children.
		GameObject result=GameObject.Find ("resultUI");

		time1 += Time.deltaTime;

		if (time1 > 1) {
			// One child of resultUI appears each second. Children 1-5 get angle resultIndex-1, so
			// resultAngel needs at least five entries, each parseable as float.
			result.transform.GetChild(resultIndex).gameObject.SetActive (true);
			if(resultIndex>0&&resultIndex<6)
			{
				Text resulttext=result.transform.GetChild(resultIndex).GetChild(0).GetComponent<Text>();
				Debug.Log ("ss");

				resulttext.text=resultAngel[resultIndex-1].ToString();
			
				SendresultAngel[resultIndex-1]=float.Parse(resultAngel[resultIndex-1].ToString());
			}
			resultIndex++;
			// resultIndex stops at 7. The angles are sent once, on the tick that first shows child 7,
			// and isSendToAndroid prevents sending again on later ticks.
			if(resultIndex>7){
				resultIndex=7;
				if(isSendToAndroid){
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
					jo.Call("sendToAndroidEvaluateResult",SendresultAngel);
					isSendToAndroid=false;
				}
				
			}
			time1=0;
		}

	}

	/// <summary>
	/// Example: with SceneState 2, sprites 3, 4, 5, 3, and so on are shown, each for a little over
	/// one second. The timer is not reset when the scene changes.
	/// </summary>
	void changeImage(){
		time += Time.deltaTime;
		if (time > 1) {
						Now.sprite = finger [pictureIndex + (SceneState - 1) * 3];
						pictureIndex++;
						time = 0;

				
		}

		if(pictureIndex>2)
		{
			pictureIndex=0;
		}
	}

}
