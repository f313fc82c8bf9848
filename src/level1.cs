using UnityEngine;
using UnityEngine.SceneManagement;

public class level1 : MonoBehaviour {
    //关卡index
    public int SceneIndex;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    //站立时
    void OnMouseDown()
    {
       
    }
    //抬起时
    void OnMouseUp()
    {
       
        // Always loads stage one by name; SceneIndex is not used here.
        SceneManager.LoadScene("FlyGameStage1");
    }
}
