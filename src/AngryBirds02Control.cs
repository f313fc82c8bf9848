using UnityEngine;
using UnityEngine.SceneManagement;

//关卡一游戏基本控制
public class AngryBirds02Control : MonoBehaviour
{
    //显示存储敌人本关卡的数量
    private GameObject[] Pig1s;
    //显示存储敌人本关卡的数量
    private GameObject[] Bird1s;
    //是否结束游戏
    private bool  isFinish = true;
    // Use this for initialization
    void Start()
    {
      

     
    }

    // Update is called once per frame
    void Update()
    {
        //游戏规则

        //通关结束判断
        Pig1s = GameObject.FindGameObjectsWithTag("Pig1");
        Bird1s = GameObject.FindGameObjectsWithTag("Bird1");
        // Ends when all pigs are gone or no birds are left; the flag makes it trigger only once.
        if(Pig1s.Length == 0||Bird1s.Length == 0)
        {
            if(isFinish)
            {
                isFinish = false;
                //延迟显示通关界面
                Invoke("GameOver", 6);
            }

        }
    }
    //通关判定函数
    void GameOver()
    {
        //根据通过用的小鸟数量显示星星
        if (Pig1s.Length > 0)
        {
            // Any pig left means no stars.
            FinishUi.MyScore = 0;
        }
        else if (Bird1s.Length >= 1)
        {
            // Pigs cleared with a bird or more still present earns three stars, none remaining
            // earns two.
            FinishUi.MyScore = 3;
        }
        else
        {
            FinishUi.MyScore = 2;
        }
        // Set last so FinishUi reads the score already chosen.
        FinishUi.isFinish = true;
    }
}
