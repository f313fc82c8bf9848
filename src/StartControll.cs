/*
 * Loads a scene chosen by the hosting Android activity. ActionFinish asks the activity for a scene
 * number and maps that code to a scene name through a fixed switch. Codes 2001 and 2002 load the
 * same scene.
 */
using UnityEngine;

public class StartControll : MonoBehaviour {

	private float time;
	AndroidJavaClass jc;
	AndroidJavaObject jo;
	private int sceneNum;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	public void ActionFinish()
	{
		jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		sceneNum = jo.Call<int> ("getSceneNum");
		// A code with no case falls to default and loads nothing, so the current scene stays. The
		// activity objects are fetched again on each call and kept in jc and jo.
		switch (sceneNum) 
		{
			case 1001:
			Application.LoadLevel ("Hand PAS");
				break;
			case 1002:
				Application.LoadLevel ("Hand PAS2");
				break;
			case 1003:
				Application.LoadLevel ("Hand PAS3");
				break;
			case 1004:
				Application.LoadLevel ("Hand PAS4");
				break;
		case 2001:
				Application.LoadLevel ("Hand Passivity exercise NoW");
				break;
			case 2002:
				Application.LoadLevel ("Hand Passivity exercise NoW");
				break;
			case 3001:
				Application.LoadLevel ("Hand Assess Now 2");
				break;
			case 4001:
			Application.LoadLevel ("CatchApple 3");
				break;
			case 4002:
			Application.LoadLevel ("HungryPanda");
				break;
			case 4003:
			Application.LoadLevel ("Piano New Scene 1");
				break;
			case 4004:
			Application.LoadLevel ("DDSGame");
				break;
			case 4005:
			Application.LoadLevel ("FlyGameStage0");
				break;
			default:
				break;
		};
	}
}
