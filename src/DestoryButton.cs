using UnityEngine;

/// <summary>
/// No behaviour; both callbacks are empty.
/// </summary>
public class DestoryButton : MonoBehaviour {

	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
