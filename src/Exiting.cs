using UnityEngine;

public class Exiting : MonoBehaviour
{
    //主界面 
    public GameObject MainUi;
    //退出界面
    public GameObject ExitingUi;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows the exit screen before asking the application to quit.
    /// </summary>
    void OnMouseUp()
    {
        //退出按钮
        MainUi.SetActive(false);
        ExitingUi.SetActive(true);
        // On Android this ends the player; in the editor it does nothing, so the exit screen stays
        // visible.
        Application.Quit();

    }
}
