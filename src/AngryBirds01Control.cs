/*
 * Runs a stage. Each frame it counts objects tagged Pig1 and Bird1, and once no pig is left it
 * waits 4 seconds and calls GameOver. GameOver either loads the next FlyGameStage scene or, after
 * the last stage, shows the result animation. State is shared through a UIControl component found
 * by name and through the static FinishUi.MyScore. The stage number comes from the last character
 * of the active scene's name, so each stage scene must end in a single digit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


//关卡一游戏基本控制
public class AngryBirds01Control : MonoBehaviour
{
    //显示存储敌人本关卡的数量
    private GameObject[] Pig1s;
    //显示存储敌人本关卡的数量
    private GameObject[] Bird1s;
    //是否结束游戏
    private bool isFinish = true;

    //保存当前场景名
    private string NowSceneName;
    //保存当前场景index
    private int NowSceneIndex;
    //UI控制实例
    private UIControl UIInstance;

    //保存当前UI显示的等级
    private int NowGrade;
    //结算界面
    public GameObject ResultUI;
    // Use this for initialization
    void Start()
    {

        NowSceneName = SceneManager.GetActiveScene().name;
        // For FlyGameStage2 this parses "2"; a name ending in a non-digit makes int.Parse throw.
        NowSceneIndex = int.Parse(NowSceneName.Substring(NowSceneName.Length-1,1));

        // GameObject.Find returns null when no active object has this name, and the GetComponent
        // call then throws.
        UIInstance = GameObject.Find("UIControl").GetComponent<UIControl>();
        UIInstance.TimeAll = 120;
        NowGrade = UIInstance.Grade;
    }

    // Update is called once per frame
    void Update()
    {
        //游戏规则

        //通关结束判断
        Pig1s = GameObject.FindGameObjectsWithTag("Pig1");
        Bird1s = GameObject.FindGameObjectsWithTag("Bird1");
       if (Pig1s.Length == 0)
        {
            // The isFinish guard lets only one GameOver be scheduled while the pig count stays at
            // zero over many frames.
            if (isFinish)
            {
                isFinish = false;

                Invoke("GameOver",4);
            }
        }
    }
    //通关判定函数
    void GameOver()
    {
      
        NowSceneName = SceneManager.GetActiveScene().name;
        NowSceneIndex = int.Parse(NowSceneName.Substring(NowSceneName.Length - 1, 1));
        NowSceneIndex++;
        Debug.Log(NowSceneIndex);
        // From FlyGameStage3 the index becomes 4, so the result screen is shown with level 3; from
        // stages 1 and 2 the next stage loads instead.
        if (NowSceneIndex > 3)
        { 
            GameObject.Find("XuanZhuanZX").SetActive(false);
            ResultUI.SetActive(true);
            Animator _anim = ResultUI.GetComponent<Animator>();
            _anim.SetInteger("DiffenertLevel", NowSceneIndex - 1);
            GameObject.Find("Canvas").transform.GetChild(3).gameObject.SetActive(false);
            UIInstance.isOver = true;
        }
        else
        {
            //直接切换场景
            SceneManager.LoadScene("FlyGameStage" + NowSceneIndex.ToString());
            isFinish = true;
            //reset UI 
            UIInstance.Init();
        }

        //根据通关结果设置评分 只有全部通关才显示3星级
        if (Pig1s.Length == 1)
        {
            // Update refreshes Pig1s each frame, so this is the count of the last frame before
            // GameOver runs.
            FinishUi.MyScore = 0;
        }
        else
        {
            FinishUi.MyScore = 3;
        }
    }
    //测试br
    public void Back()
    {
        GameObject.Find("XuanZhuanZX").SetActive(false);
        ResultUI.SetActive(true);
        Animator _anim = ResultUI.GetComponent<Animator>();
        // This uses the index read in Start, not incremented, so in stage 2 the animator gets 2
        // here.
        _anim.SetInteger("DiffenertLevel", NowSceneIndex);
        GameObject.Find("Canvas").transform.GetChild(3).gameObject.SetActive(false);
        UIInstance.isOver = true;
    }
    //退出游戏
    public void ExitGame()
    {
       
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject _context = jc.GetStatic<AndroidJavaObject>("currentActivity");
        _context.Call("sendToAndroidGameResult",UIInstance.Grade);
        _context.Call("makePauseUnity");
    }
    //清除
    public void reset()
    {
        UIInstance.isOver = false;
        UIInstance.ResultTime = 0;
        UIInstance.Grade = 0;
        SceneManager.LoadScene("FlyGameStage1");
    }
}
