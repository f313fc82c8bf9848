using UnityEngine;

public class Setting : MonoBehaviour
{
    //主界面 
    public GameObject MainUi;
    //设置界面
    public GameObject SettingUi;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Swaps the main menu for the settings screen on click.
    /// </summary>
    void OnMouseUp()
    {
        //设置按钮
        MainUi.SetActive(false);
        SettingUi.SetActive(true);
    }
}
