/*
 * Shows the end-of-stage panel with stars once a stage controller sets the static isFinish, using
 * the static MyScore for the star count. While isFinish stays true, every frame puts the camera at
 * (0, 4.5) with size 3.15; the scene-loading buttons clear it first.
 */
using UnityEngine;

public class FinishUi : MonoBehaviour {
    //摄像机实例
    public Camera MainCamera;
    //面板
    public GameObject Panel;
    //面板2个灰色star
    public GameObject Star_base1;
    public GameObject Star_base2;
    public GameObject Star_base3;
    //评分3个星星
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;
    //判定游戏通关，以及镜头应该转移云平台
    public static bool isFinish;
   //显示UI
    private bool isShow = true;
    //星星得分
    public static int MyScore = 0;
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		if(isFinish)
        {
            MainCamera.transform.position = new Vector3(0, 4.5f, MainCamera.transform.position.z);
            MainCamera.orthographicSize = 3.15f;

            // isShow belongs to this instance and is never reset, so the panel and stars are
            // switched on only once.
            if (isShow)
            {
                isShow = false;
                Panel.SetActive(true);

                // Gold stars cover the score and grey bases fill the rest, so a score of 2 shows
                // Star1, Star2 and Star_base3. Other values show the panel with no stars.
                switch(MyScore)
                {
                    case 0:
                        Star_base1.SetActive(true);
                        Star_base2.SetActive(true);
                        Star_base3.SetActive(true);
                        break;
                    case 1:
                        Star1.SetActive(true);
                        Star_base2.SetActive(true);
                        Star_base3.SetActive(true);
                        break;
                    case 2:
                        Star1.SetActive(true);
                        Star2.SetActive(true);
                        Star_base3.SetActive(true);
                        break;
                    case 3:
                        Star1.SetActive(true);
                        Star2.SetActive(true);
                        Star3.SetActive(true);
                        break;
                    default:

                        break;
                }

            }
        }
	}
}
