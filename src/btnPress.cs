using UnityEngine;

public class btnPress : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    public void reset()
    {
        // Reloads by scene name, so the scene must be in the build under exactly this name.
        Application.LoadLevel("Tank Game 1");
    }
    public void back()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The host activity must define makePauseUnity, or this call throws.
        jo.Call("makePauseUnity");
    }
}
