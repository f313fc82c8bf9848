/*
 * At start it reads the AnimSwitch flag saved by the settings switch and disables this object's
 * Animator when the flag is false. When LoadFile returns null, the Animator stays enabled.
 */
using UnityEngine;
using LitJson;

public class CameraAnimationControl : MonoBehaviour {
   

	// Use this for initialization
	void Start () {
       StartCameraAnimation();
      
    }
	// Update is called once per frame
	void Update () {
		
	}
    //判断是否关闭动画s
    void StartCameraAnimation()
    {
        //获取存储动画配置
        string Data = FileUtils.LoadFile(Application.dataPath, "AnimatonSwitchFile");

        if (Data != null)
        {
            JsonData TempData = JsonMapper.ToObject(Data);
            bool isOpen = (bool)TempData["AnimSwitch"];
            if (!isOpen)
            {
                //关闭动画
                DisableAnimator();
            }
        }
    }
    void DisableAnimator()
    {
       GetComponent<Animator>().enabled = false;
    }
}
