using UnityEngine;
using UnityEngine.SceneManagement;
public class ForwardBtn : MonoBehaviour {
    public int SceneIndex;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    //抬起时
    void OnMouseUp()
    {
        // Clears the shared static flag, otherwise the next scene would open in the finished
        // state.
        FinishUi.isFinish = false;
        SceneManager.LoadScene(SceneIndex);
    }
}
