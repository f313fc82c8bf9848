/*
 * Runs the cannon game: each frame it refreshes the score label, checks for loss, fires bullets,
 * spawns enemies and repositions the cannon from finger angles fetched through the Android
 * activity. Enemy and boss scripts add to score and call ChangeMaterial to cost life, and the boss
 * calls showresult when it dies. The addPower pickup switches attackModel. showresult reports the
 * score to Android once, guarded by isSendToAndroid.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


public class fire : MonoBehaviour {

    float time;
    /// <summary>
    /// Loss needs life below 0, not at 0.
    /// </summary>
    int life=5;
    string[] fingerAngle = new string[5];

    float angle;
    float fingerNum;

    float makeenemytime;
    float displacement;
    int bosstime=10;
    float changetime;
    public int score;
    Text scoreLabel;
    void Start () {
        scoreLabel = GameObject.Find("ScoreNum").GetComponent<Text>();

        // Armed at start so the first result gets sent.
        isSendToAndroid = true;
        
	}

    ArrayList countList;
    public int attackModel=1;
    private bool isSendToAndroid;
    void Update () {
        scoreLabel.text ="Score:"+score.ToString();
        // showresult runs every frame once lost; only the first call reaches Android.
        if (life < 0)
        {
            showresult(false);
        }
        
        makebullet();
        makeenemy();
        MoveConnon();
    }

    void MoveConnon()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Expects at least five numeric strings; any exception, such as running off Android,
            // falls back to all zeros.
            fingerAngle = jo.Call<string[]>("getFingerArray");
            

        }
        catch (System.Exception)
        {

            fingerAngle = new string[] { "0", "0", "0", "0", "0" };


        }



        // Index 0 is ignored and the other four are averaged. Angles of 60 give z = 1.5 - 60 ×
        // 0.0167 = 0.498; zeros give 1.5.
        displacement = (float.Parse(fingerAngle[1]) + float.Parse(fingerAngle[2]) + float.Parse(fingerAngle[3]) + float.Parse(fingerAngle[4])) / 4;

        transform.position = new Vector3(transform.position.x, transform.position.y, 1.5f - displacement * 0.0167f);
    }



    void makebullet()
    {

        // Mode 1 fires bullet, mode 2 fires bullet2, which Enemy counts as 2 life; other values
        // fire nothing.
        switch (attackModel)
        {
            case 1:
                time += Time.deltaTime;

                // Once more than 0.5 s has passed, two shots leave muzzle and muzzle1, with the
                // firing sound parented to the first. The timer resets to 0, dropping any
                // overshoot.
                if (time > 0.5f)
                {
                    GameObject bullet = (GameObject)Instantiate(Resources.Load("shell/bullet"));
                    bullet.transform.position = GameObject.Find("muzzle").transform.position;

                    GameObject buttlesound = (GameObject)Instantiate(Resources.Load("sound/buttleSound"));
                    buttlesound.transform.parent = bullet.transform;

                    GameObject bullet1 = (GameObject)Instantiate(Resources.Load("shell/bullet"));
                    bullet1.transform.position = GameObject.Find("muzzle1").transform.position;

                    time = 0;
                }
                break;
            case 2:
                time += Time.deltaTime;

                if (time > 0.5f)
                {
                    GameObject bullet = (GameObject)Instantiate(Resources.Load("shell/bullet2"));
                    bullet.transform.position = GameObject.Find("muzzle").transform.position;

                    GameObject buttlesound = (GameObject)Instantiate(Resources.Load("sound/buttleSound"));
                    buttlesound.transform.parent = bullet.transform;

                    GameObject bullet1 = (GameObject)Instantiate(Resources.Load("shell/bullet2"));
                    bullet1.transform.position = GameObject.Find("muzzle1").transform.position;

                    time = 0;
                }
                break;
            default:
                break;
        }

    }

    void makeenemy()
    {
        // bosstime starts at 10 and falls by one per small enemy, so the boss appears after the
        // eleventh. Setting makeenemytime to -200 then pauses small enemies for about 202 s.
        if (bosstime<0)
        {
            GameObject boss = (GameObject)Instantiate(Resources.Load("enemy/boss"));
            boss.transform.position = new Vector3(3, 0.23f, 0);
            makeenemytime = -200;
            bosstime = 100;

        }
        else
        {


            makeenemytime += Time.deltaTime;
            if (makeenemytime > 2)
            {
                bosstime--;
                GameObject enemy = (GameObject)Instantiate(Resources.Load("enemy/smallenemy"));
                // Small enemies spawn every 2 s at x 3, with z random in -1.5 to 1.5.
                enemy.transform.position = new Vector3(3, 0.23f, UnityEngine.Random.Range(-1.5f, 1.5f));
                makeenemytime = 0;
            }
        }
    }


   public void showresult(bool isWin)
    {
        // Shows the Canvas's first child as the result panel and writes into that panel's second
        // child.
        GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(true);
      Text Msg=  GameObject.Find("Canvas").transform.GetChild(0).GetChild(1).GetComponent<Text>();
        if (isWin)
        {
            // The messages read "you won" and "you lost".
            Msg.text = "你胜利了";
            if (isSendToAndroid)
            {
                Debug.Log("1234");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                // Sends the current score to the Android activity; clearing the flag means later
                // calls only update the text.
                jo.Call("sendToAndroidGameResult",score);
                isSendToAndroid = false;
            }
        }
        else
        {
           
            Msg.text = "你失败了";
            if (isSendToAndroid)
            {
                Debug.Log("2234");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("sendToAndroidGameResult", score);
                isSendToAndroid = false;
            }
        }
    }

    IEnumerator SendToAndroid()
    {
        
        yield return 0.00001f;
        
    }

    /// <summary>
    /// Life drops first, then icons life..life+attackpower-1 are hidden. From life 5, a hit of 2
    /// hides children 3 and 4. Once the index goes negative, GetChild throws, it is rethrown and the
    /// flash is skipped.
    /// </summary>
    public void ChangeMaterial(int attackpower)
    {
        life -=attackpower;
        try
        {
            for (int i = 0; i < attackpower; i++)
            {
                GameObject.Find("life").transform.GetChild(life+i).gameObject.SetActive(false); 
            }
            
        }
        catch (Exception)
        {

            throw;
        }
       
        StartCoroutine(change());
    }
    /// <summary>
    /// Like ChangeMaterial, but it hides icons life+1 down to life+2-attackpower: from life 5, a
    /// hit of 1 hides child 5.
    /// </summary>
    public void DemageBoss(int attackpower)
    {
        life -= attackpower;
        try
        {
            for (int i = 0; i < attackpower; i++)
            {
                GameObject.Find("life").transform.GetChild(life+1-i).gameObject.SetActive(false);
            }

        }
        catch (Exception)
        {

            throw;
        }

        StartCoroutine(change());
    }
    /// <summary>
    /// Swaps the cannon to the hit material for one frame: yield return 1 resumes on the next
    /// frame, then the normal material is loaded back.
    /// </summary>
    IEnumerator change()
    {
        Material nowMaterial = GetComponent<Renderer>().material;
        GetComponent<Renderer>().material = Resources.Load("Material/connonhit") as Material;
        yield return 1;
        GetComponent<Renderer>().material = Resources.Load("Material/connon") as Material;    
    }
    
}
