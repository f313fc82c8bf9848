/*
 * Runs a fifteen-second countdown and shows the shared static score and the remaining time on two
 * UI Text fields every frame. When the timer reaches zero it loads the "End" scene. The static
 * Score property is the value that ModelController increments and End reads, so it carries over
 * from one scene to the next. When isLoad is set, Update instead writes the score into a label
 * under "Start-bg" and picks one of four messages for the "talk" label according to the score
 * band.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DataSave : MonoBehaviour {

    /// <summary>
    /// Static, so its value lasts across scene loads and is shared by every script that goes
    /// through Score.
    /// </summary>
    private static int score = 0;

    public Text scoreText;
    public Text timeText;

    private bool isLoad;
    UILabel scorelabel;

    float time = 15.0f;

    public static int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
        }
    }

    void Start()
    {
      
    }
    void Update()
    {
        if(!isLoad)
        {
            time -= Time.deltaTime;
            // At 60 fps, time drops by about 0.0167 each frame, so the level changes after roughly
            // 900 frames.
            if (time <= 0.0)
            {
                Application.LoadLevel("End");
            }

            scoreText.text = "得分：" + Score.ToString();
            timeText.text = "时间:" + time.ToString();


          
        }
        if(isLoad)
        {
            try {
                scorelabel = GameObject.Find("Start-bg").transform.GetChild(2).GetComponent<UILabel>();
                scorelabel.text = Score.ToString();
            }
            catch(Exception)
            {
                throw;
            }
            // The bands are below 10, 10–19, 20–29, and 30 or more; each score matches exactly one
            // branch, so 25 selects only the third.
            if (Score < 10)
            {
                UILabel talklable = GameObject.Find("talk").GetComponent<UILabel>();
                talklable.text ="革命尚未成功 同志仍需努力";
            }
            if (Score >= 10 && Score < 20)
            {
                UILabel talklable = GameObject.Find("talk").GetComponent<UILabel>();
                talklable.text = "哎呦不错哦";
            }
            if (Score >= 20 && Score <30)
            {
                UILabel talklable = GameObject.Find("talk").GetComponent<UILabel>();
                talklable.text = "干的漂亮";
            }
            if (Score >= 30)
            {
                UILabel talklable = GameObject.Find("talk").GetComponent<UILabel>();
                talklable.text = "完美";
            }
        }
    }

    
}
