/*
 * Swings the object named XuanZhuanZX. While CanClone is set, it reads finger values from the
 * Android activity each frame and clones BirdPrefab under this object once their average is low
 * enough.
 */
using UnityEngine;
using System;

/// <summary>
/// 克隆一个小怪兽，这个脚本挂在作为小怪兽父物体上
/// </summary>
public class MakeNewBird : MonoBehaviour {

	public GameObject BirdPrefab;
	internal  bool CanClone ;//如果5根手指全部都伸直则可以克隆
	internal  bool CanXuanZhuan = true; // 如果可以旋转则旋转
	private  float  displacement;//用5根手指的最大斜度来判断
	private  string[] fingerAngle;
	void Start () {

	
	}
	
	void Update () {
		//旋转
		if (CanXuanZhuan) {
			// PingPong yields 0..46, so the z angle sweeps from -38 to 8 degrees.
			GameObject.Find("XuanZhuanZX").transform.localEulerAngles = new Vector3( 0, 0, -38 + Mathf.PingPong(Time.time*20 , 46));	
		}
		//识别手指
		if (CanClone) {

			try{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

			fingerAngle = jo.Call<string[]> ("getFingerArray");
				// Index 0 is left out. The values 30, 35, 45 and 50 average exactly 40, which does
				// not clone.
				displacement = (float.Parse (fingerAngle [1]) + float.Parse (fingerAngle [2]) + float.Parse (fingerAngle [3]) + float.Parse (fingerAngle [4])) / 4;

				if (displacement < 40) {
				GameObject bird = Instantiate (BirdPrefab);
				bird.SetActive (true);
				bird.transform.SetParent (this.transform);
				bird.transform.localPosition = new Vector3 (-5.28f, -2.57f, 0);
				CanXuanZhuan = true;
				CanClone = false;
				}

			}catch(Exception){

			}

		}

	}
}
