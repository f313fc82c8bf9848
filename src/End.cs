/*
 * Shows the final score on the end screen and returns to the "Start" scene when Return is pressed.
 * Every frame it copies DataSave.Score into the third child label of "Start-bg" and writes one of
 * four messages into the fourth child, using the same score bands as DataSave.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class End : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Debug.Log("end");
            Application.LoadLevel("Start");
        }

        // Finds the label by its position among the children of "Start-bg", so changing the child
        // order in the hierarchy changes which label receives the score.
        UILabel scorelabel = GameObject.Find("Start-bg").transform.GetChild(2).GetComponent<UILabel>();
        
        scorelabel.text = DataSave.Score.ToString();

        // For example, a score of 14 fails this test, passes only the 10–19 test and gets the
        // second message.
        if (DataSave.Score < 10)
        {
            UILabel talklable = GameObject.Find("Start-bg").transform.GetChild(3).GetComponent<UILabel>();
            talklable.text = "革命尚未成功 同志仍需努力";
        }
        if (DataSave.Score >= 10 && DataSave.Score < 20)
        {
            UILabel talklable = GameObject.Find("Start-bg").transform.GetChild(3).GetComponent<UILabel>();
            talklable.text = "哎呦不错哦";
        }
        if (DataSave.Score >= 20 && DataSave.Score < 30)
        {
            UILabel talklable = GameObject.Find("Start-bg").transform.GetChild(3).GetComponent<UILabel>();
            talklable.text = "干的漂亮";
        }
        if (DataSave.Score >= 30)
        {
            UILabel talklable = GameObject.Find("Start-bg").transform.GetChild(3).GetComponent<UILabel>();
            talklable.text = "完美";
        }
    }
}
