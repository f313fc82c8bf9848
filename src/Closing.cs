using UnityEngine;

public class Closing : MonoBehaviour {
    //主界面 
    public GameObject MainUi;
    //设置界面
    public GameObject SettingUi;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Restores the main menu and hides settings when this object is clicked.
    /// </summary>
    void OnMouseUp()
    {
        //关闭按钮
        MainUi.SetActive(true);
        SettingUi.SetActive(false);
    }
}
