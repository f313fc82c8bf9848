/*
 * Reads an integer from the UIInput on the object named Input and passes it to the AllMessage on
 * the same GameObject as a rotation request.
 */
using UnityEngine;

public class RotateControl : MonoBehaviour {

    private UIInput rotateinput;
    private string rotatestr;
    private AllMessage msg;
	// Use this for initialization
	void Start () {
        msg = GetComponent<AllMessage>();
        rotateinput = GameObject.Find("Input").GetComponent<UIInput>();
        Debug.Log(rotateinput.name);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void FingerRotate()
    {
        rotatestr = rotateinput.value;
        // int.Parse throws on empty or non-numeric text, leaving IsReceive and the input text
        // unchanged.
        msg.FingerRotate = int.Parse(rotatestr);
        msg.IsReceive = true;
        Debug.Log(msg.IsReceive);
        Debug.Log(msg.FingerRotate);
        Debug.Log(msg.FingerNum);
        //置空
        rotateinput.value = string.Empty;
        rotateinput.isSelected = false;
    }
}
