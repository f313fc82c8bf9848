using UnityEngine;
using UnityEngine.SceneManagement;
public class ReloadBtn : MonoBehaviour {
    //关卡index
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
        // Clears the shared flag so the reloaded stage does not open finished.
        FinishUi.isFinish = false;
        SceneManager.LoadScene(SceneIndex);
    }
}
