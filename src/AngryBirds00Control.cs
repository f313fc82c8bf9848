using UnityEngine;
using UnityEngine.SceneManagement;

public class AngryBirds00Control : MonoBehaviour {

    //生成的UI
    public GameObject UIControl;

	// Use this for initialization
	void Start () {
       
        // Keeps the UI object alive across scene loads so later stages can find it by name and
        // share its state.
        DontDestroyOnLoad(UIControl);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    //开始游戏
    public void StartGame()
    {
        //切换场景
        SceneManager.LoadScene("FlyGameStage1"); 
    }
    //返回
    public void Back()
    {
       
        // Hands control back to the host Android activity instead of quitting the Unity player.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject _context = jc.GetStatic<AndroidJavaObject>("currentActivity");
        _context.Call("makePauseUnity");
    }
}
