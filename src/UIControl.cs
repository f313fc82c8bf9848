/*
 * Shows score and elapsed time in Text objects looked up by name each frame, in every scene except
 * FlyGameStage0. While the round runs, ResultTime counts up and TimeAll counts down from the 120
 * set by Init. Once isOver is set, the result texts show the final values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIControl : MonoBehaviour {
	internal int Grade;
	internal float TimeAll;
	private float minute; //分钟数
	private float second; //秒数
	private Text GradeUI;
	private Text TimeUI;
	internal bool isOver;
	private bool isUpdateUI;
	internal float ResultTime;
	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update () {
		if(SceneManager.GetActiveScene().name != "FlyGameStage0"){
			if(isOver){
				GradeUI = GameObject.Find("ResultGradeUI").GetComponent<Text>();
				TimeUI = GameObject.Find("ResultTimeUI").GetComponent<Text>();
				GradeUI.text = Grade.ToString();
				// The int cast applies to ResultTime before the division, so 75.6 gives minute 1
				// and second 15.
				minute = (int)ResultTime/60;
				second = (int)ResultTime - minute*60;
				TimeUI.text = minute + "分"+second+"秒";
			}else{
				ResultTime += Time.deltaTime;
				GradeUI = GameObject.Find("GradeNum").GetComponent<Text>();
				TimeUI = GameObject.Find("TimeNum").GetComponent<Text>();
				TimeAll -= Time.deltaTime;
				minute = (int)ResultTime/60;
				second = (int)ResultTime - minute*60;
				GradeUI.text = Grade.ToString();
				if(second <10){
					TimeUI.text = minute+":0"+second;
				}else{
					TimeUI.text = minute+":"+second;
				}
			}
			
		}
		
	}
	internal void Init(){
		TimeAll = 120;
	}
}
