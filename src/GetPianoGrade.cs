/*
 * Sends a score to the hosting Android activity and toggles a game-wide pause through
 * Time.timeScale.
 */
using UnityEngine;

public class GetPianoGrade : MonoBehaviour {

	private TipMoveChange Instance;
	private bool isStop;
	// Use this for initialization
	void Start () 
	{
		Instance = GameObject.Find ("TipAll").GetComponent<TipMoveChange> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void RequestPianoGrade(string str)
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		// The score rises by 100 for each step of the tip controller's index: index 0 sends 100
		// and index 2 sends 300.
		jo.Call ("sendToAndroidGameResult", 100 + (Instance.index * 100));
	}
	public void PressStopUpToDown(string any){
		isStop = !isStop;
		if (isStop) 
		{
			Time.timeScale = 0;
		} 
		else 
		{
			Time.timeScale = 1;
		}
	}

}
