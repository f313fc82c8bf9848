using UnityEngine;
using UnityEngine.SceneManagement;
public class MenuBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    //抬起时
    void OnMouseUp()
    {
        // Clears the shared flag before going back to build index 0.
        FinishUi.isFinish = false;
        SceneManager.LoadScene(0);
    }
}
