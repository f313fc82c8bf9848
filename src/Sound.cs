/*
 * Keeps a balloon-popping score and plays sounds. Each Space press while the first child of
 * QiQiuAll is shown hides it, adds 100 points, plays sound[0] on the Canvas AudioSource and a tip
 * chosen by elapsed time on this object's own AudioSource. The balloon returns after more than two
 * seconds hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sound : MonoBehaviour {
    public AudioClip[] sound;
    public Text GradeText;
    private float time = 0;
    private float hiddenTime = 0;
    private int index = 0;//爆炸后的提示音
    GameObject qiqiu;
    bool balloonHidden = false;
    private float Grade = 0;//0分
	// Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        //音乐播放控制
        time += Time.deltaTime;
        GradeText.text = "得分：" + Grade.ToString();
        //爆炸后播放提示音
        // A hidden balloon cannot be hit again before it is back.
        if (Input.GetKeyDown(KeyCode.Space) && !balloonHidden)
        {
            GameObject.Find("QiQiuAll").transform.GetChild(0).gameObject.SetActive(false);
            Grade += 100;
            PlaySoundBomb();
            PlaySoundTip(time);
            balloonHidden = true;
        }
        if (balloonHidden)
        {
            hiddenTime += Time.deltaTime;
            if (hiddenTime > 2)
            {
                GameObject.Find("QiQiuAll").transform.GetChild(0).gameObject.SetActive(true);
                hiddenTime = 0;
                balloonHidden = false;
            }
        }
	}
    //爆炸音效
    internal void PlaySoundBomb()
    {
        GameObject.Find("Canvas").GetComponent<AudioSource>().clip = sound[0];
        GameObject.Find("Canvas").GetComponent<AudioSource>().Play();
    }
    //提示音效
    internal void PlaySoundTip (float time)
    {
        // time counts seconds since this component began updating: under 5 picks sound[1], under
        // 10 sound[2] and under 15 sound[3]. From 15 on, index keeps its last value, which is 0 if
        // there was no earlier hit.
        if (time < 5)//1
        {
            index = 1;
        }
        else if (time < 10)//2
        {
            index = 2;
        }
        else if(time < 15)//3
        {
            index = 3;
        }
        GetComponent<AudioSource>().clip = sound[index];
        GetComponent<AudioSource>().Play();
    }
}
