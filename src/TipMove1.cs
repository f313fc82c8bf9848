/*
 * Runs a two-song piano hint game as a state machine stepped once per frame in Update. ChooseSong
 * picks a note array and switches from song selection to playing. While playing, the score is
 * index times 100 and a 180-second countdown runs; each frame the current note is mapped to a key
 * number that places two bobbing arrows with number sprites and flashes the matching pair of keys.
 * Reaching the song's end or running out of time opens a result panel, switches to showresult and
 * reports the score to the Android activity once. back, reset and DropOut are button handlers that
 * play a click sound and leave the game in different ways.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TipMove1 : MonoBehaviour
{
    /// <summary>
    /// Local y of the left arrow, captured in Start; both arrows and both number sprites bob
    /// relative to it, the numbers 1.2 units higher.
    /// </summary>
    float arrowBaseY;
    /// <summary>
    /// Count of notes played so far, which also drives the score; nothing in this class increments
    /// it, and being internal lets other code in the assembly advance it.
    /// </summary>
    internal int index;
    /// <summary>
    /// Key number 1 to 5 for the current note, derived on each playing frame in Update.
    /// </summary>
    internal int tipRight;
    /// <summary>
    /// Null until ChooseSong assigns song1 or song2.
    /// </summary>
    internal int[] songNow;
    internal int[] song1 = new int[]{4,4,1,1,2,2,1,7,7,6,6,5,5,4,1,1,7,7,6,6,5,1,1,7,7,6,6,5};
    internal int[] song2 = new int[]{3,3,4,3,6,5,3,3,4,3,7,6,3,3,1,7,6,5,4,7,7,5,3,4,3};
    public GameObject arrowLeft;
    public GameObject arrowRight;

    public GameObject TipNumLeft;
    public GameObject TipNumRight;

    public bool isstart = false;
    public Text grade;
    public Text endTime;
    private PianoState thisstate;
    /// <summary>
    /// Seconds left in a game, starting at 180; nothing here sets it back, so only a scene reload
    /// through reset restarts the clock.
    /// </summary>
    private float countDown = 180f;

    private MeshRenderer TipKeyRight;
    private MeshRenderer TipKeyLeft;

    private CameraPathAnimator lajinCamera;
    public SpriteRenderer puzi;

    private string[] tiptext;
    public Text TipText;

    private GameObject Canvas;
    private GameObject TipAll;
    private GameObject Main;
    public GameObject Use;

    private enum PianoState
    {
        chooseSong,
        playing,
        showresult,
        Playingshowresult, 
    }

    void Start ()
    {
        arrowBaseY = arrowLeft.transform.localPosition.y;
        thisstate = PianoState.chooseSong;
        // GameObject.Find returns only active objects, so Path, Canvas, main and TipAll must be
        // active when Start runs.
        lajinCamera = GameObject.Find("Path").GetComponent<CameraPathAnimator>();
        Canvas = GameObject.Find("Canvas");
        Main = GameObject.Find("main");
        TipAll = GameObject.Find("TipAll");
    }

    /// <summary>
    /// Guards the Android result call so the song-end and time-out paths report the score at most
    /// once; back does not check it.
    /// </summary>
    private bool isSendToAndroid = true;
    void Update ()
    {
        switch (thisstate)
        {
            case PianoState.chooseSong:
                // Kept on every frame while waiting for a song; ChooseSong hides it again when a
                // game starts.
                Canvas.transform.GetChild(1).gameObject.SetActive(true);
                break;
            case PianoState.playing:
                countDown -= Time.deltaTime;
                // For index 12 the score shows 1200; the cast truncates the clock, so 179.6
                // seconds shows 179.
                grade.text = (index * 100).ToString ();
                endTime.text = ((int)countDown).ToString ();

                // Checked before songNow[index] is read, so the read never runs past the array;
                // break skips the rest of this frame's hint drawing.
                if (index >= songNow.Length)
                {
                    Canvas.transform.GetChild(4).GetChild(2).gameObject.SetActive (true);
                    thisstate = PianoState.showresult;
                    if (isSendToAndroid) {
                        // Looks up the current Android activity through UnityPlayer and calls its
                        // sendToAndroidGameResult method with the score.
                        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                        jo.Call("sendToAndroidGameResult", index* 100);
                        isSendToAndroid = false;
                    }
                    break;
                }
                tipRight = songNow[index];
                // Folds seven notes onto five keys: 5 stays 5, 6 becomes 4 and 7 becomes 3, so the
                // hints walk back down the row.
                if (tipRight >= 5)
                {
                    tipRight = 10 - songNow[index];
                }

                // Time-out opens a different child of the result panel than song end; the hints
                // below are still drawn this frame, and showresult takes over on the next.
                if (countDown <= 0)
                {
                    Canvas.transform.GetChild(4).GetChild(3).gameObject.SetActive (true);
                    thisstate = PianoState.showresult;
                    if (isSendToAndroid) {
                        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                        jo.Call("sendToAndroidGameResult", index* 100);
                        isSendToAndroid = false;
                    }
                }

                tipLighting();
                // Each key number moves the arrow 0.24 units; for tipRight 3 the left arrow sits at
                // -1.82-0.48 = -2.30. PingPong bobs it between arrowBaseY and arrowBaseY+0.6, up in
                // 1.2 seconds and down in 1.2.
                arrowLeft.transform.localPosition = new Vector3 ((-1.82f-0.24f*(tipRight-1)), arrowBaseY + Mathf.PingPong(Time.time / 2, 0.6f), 1.25f);
                // Mirrors the left arrow: for tipRight 4 it sits at 1.42+0.72 = 2.14 while the
                // left one sits at -2.54.
                arrowRight.transform.localPosition = new Vector3 (1.42f+0.24f*(tipRight-1), arrowBaseY + Mathf.PingPong(Time.time / 2, 0.6f), 1.25f);

                // Each number sits 1.2 above its arrow, 0.11 further out on the left and 0.08
                // further out on the right, bobbing in step with it.
                TipNumLeft.transform.localPosition = new Vector3 ((-1.93f-0.24f*(tipRight-1)), arrowBaseY+1.2f + Mathf.PingPong(Time.time / 2, 0.6f), 1.25f);
                TipNumRight.transform.localPosition = new Vector3 (1.5f+0.24f*(tipRight-1), arrowBaseY+1.2f + Mathf.PingPong(Time.time / 2, 0.6f), 1.25f);

                // The hint sprite is loaded by the note number, so a sprite named 1 to 5 must
                // exist under Piano/TipNum.
                Sprite tipNum = Resources.Load ("Piano/TipNum/" + tipRight, typeof(Sprite)) as Sprite;

                TipNumLeft.GetComponent<SpriteRenderer> ().sprite = tipNum;

                TipNumRight.GetComponent<SpriteRenderer> ().sprite = tipNum;
                break;
            case PianoState.showresult:
                // Runs every frame once reached: hides the play area, hints and HUD, shows the
                // result panel and copies the score text into its sixth child.
                Main.transform.GetChild(0).gameObject.SetActive(false);
                Main.transform.GetChild(1).gameObject.SetActive(false);
                TipAll.transform.GetChild(0).gameObject.SetActive(false);
                Canvas.transform.GetChild(2).gameObject.SetActive(false);
                Canvas.transform.GetChild(3).gameObject.SetActive(false);
                Canvas.transform.GetChild(4).gameObject.SetActive(true);

                GameObject result = Canvas.transform.GetChild(4).gameObject;
                Text gradetext1 = result.transform.GetChild(5).GetComponent<Text> ();
                gradetext1.text = grade.text;

                break;
            // Same teardown as showresult, plus swapping the seventh child's image for the
            // PlayingExit texture; no method in this class enters this state.
            case PianoState.Playingshowresult:
                Canvas.transform.GetChild(4).gameObject.SetActive(true);
                Main.transform.GetChild(0).gameObject.SetActive(false);
                Main.transform.GetChild(1).gameObject.SetActive(false);
                TipAll.transform.GetChild(0).gameObject.SetActive(false);
                Canvas.transform.GetChild(2).gameObject.SetActive(false);
                Canvas.transform.GetChild(3).gameObject.SetActive(false);

                GameObject result1 = Canvas.transform.GetChild(4).gameObject;
                Text gradetext = result1.transform.GetChild(5).GetComponent<Text> ();
                gradetext.text = grade.text;

                RawImage RImg = result1.transform.GetChild(6).GetComponent<RawImage> ();
                RImg.texture = Resources.Load("Piano/Texture/PlayingExit") as Texture;
                break;
        }
    }

    private float time;

    /// <summary>
    /// Lights the key numbered tipRight in each of the two five-key groups under Use, children 0 to
    /// 4 and 5 to 9, so key 4 lights children 3 and 8. The shared timer makes both keys green for
    /// half a second, then white for half a second, then starts over.
    /// </summary>
    private void tipLighting()
    {
        TipKeyRight = Use.transform.GetChild(tipRight-1).GetChild(0).GetComponent<MeshRenderer>();
        TipKeyLeft = Use.transform.GetChild(tipRight+4).GetChild(0).GetComponent<MeshRenderer>();

        time += Time.deltaTime;
        if (time < 0.5)
        {
            TipKeyRight.material.color = new Color(0.37f,0.68f,0.27f);
            TipKeyLeft.material.color = new Color(0.37f,0.68f,0.27f);
        }
        
        if (time > 0.5 && time < 1)
        {
            TipKeyRight.material.color = Color.white;
            TipKeyLeft.material.color = Color.white;
        }
        
        if (time > 1)
        {
            time = 0;
        } 
    }

    /// <summary>
    /// Turns all ten keys under Use white, so Use needs at least ten children, each with a
    /// MeshRenderer on its first child.
    /// </summary>
    internal void InitMaterial()
    {
        for (int i=0; i<10; i++)
        {
            MeshRenderer ren = Use.transform.GetChild(i).GetChild(0).GetComponent<MeshRenderer>();
            ren.material.color = Color.white;
        }
    }

    /// <summary>
    /// Only 1 and 2 start a game; any other number leaves the state unchanged. Starting hides the
    /// song picker, shows the HUD, play area and hints, sets the picture shown by puzi and starts
    /// the camera path animation.
    /// </summary>
    public void ChooseSong(int songNum)
    {
        switch (songNum) 
        {
            case 1:
                songNow = song1;
                thisstate = PianoState.playing;
                Canvas.transform.GetChild(2).gameObject.SetActive(true);
                Canvas.transform.GetChild(3).gameObject.SetActive(true);
                Main.transform.GetChild(0).gameObject.SetActive(true);
                Main.transform.GetChild(1).gameObject.SetActive(true);
                TipAll.transform.GetChild(0).gameObject.SetActive(true);
                Canvas.transform.GetChild(1).gameObject.SetActive(false);
                puzi.sprite = Resources.Load ("Piano/puzi/Star", typeof(Sprite)) as Sprite;
                lajinCamera.enabled = true;
                isstart = true;
                break;
            case 2:
                songNow = song2;
                thisstate = PianoState.playing;
                Canvas.transform.GetChild(3).gameObject.SetActive(true);
                Canvas.transform.GetChild(2).gameObject.SetActive(true);
                Main.transform.GetChild(0).gameObject.SetActive(true);
                Main.transform.GetChild(1).gameObject.SetActive(true);
                TipAll.transform.GetChild(0).gameObject.SetActive(true);
                Canvas.transform.GetChild(1).gameObject.SetActive(false);
                puzi.sprite = Resources.Load ("Piano/puzi/birth", typeof(Sprite)) as Sprite;
                lajinCamera.enabled = true;
                isstart = true;
                break;
        }
    }

    /// <summary>
    /// Plays the click sound, then sends the current score to the Android activity and asks it to
    /// pause Unity.
    /// </summary>
    public void back()
    {
        GameObject voice = (GameObject)Instantiate (Resources.Load ("ButtonSound"));
        StartCoroutine (waittime (voice, 1f));
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("sendToAndroidGameResult", index* 100);
        jo.Call("makePauseUnity");
    }

    /// <summary>
    /// Reloads the scene, which gives a fresh component with index, countDown and the send flag
    /// back at their starting values.
    /// </summary>
    public void reset()
    {
        GameObject voice = (GameObject)Instantiate (Resources.Load ("ButtonSound"));
        StartCoroutine (waittime (voice, 1f));
        Application.LoadLevel("Piano New Scene");
    }

    /// <summary>
    /// Ends the game early by opening the same result child as a time-out; no score is sent to
    /// Android from here.
    /// </summary>
    public void DropOut()
    {
        GameObject voice = (GameObject)Instantiate (Resources.Load ("ButtonSound"));
        Canvas.transform.GetChild(4).GetChild(3).gameObject.SetActive (true);
        StartCoroutine (waittime (voice, 1f));
        thisstate = PianoState.showresult;
    }

    /// <summary>
    /// Destroys the instantiated click sound after the delay so it has time to play; every handler
    /// passes one second.
    /// </summary>
    IEnumerator waittime(GameObject voice, float waittime)
    {
        yield return new WaitForSeconds(waittime);
        Destroy(voice);
    }
}
