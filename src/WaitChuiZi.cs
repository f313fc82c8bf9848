/*
 * Forwards a hand-up event to the ChooseMouse on MoleAll, which hides the hammer and reattaches it
 * after 0.15 seconds.
 */
using UnityEngine;

public class WaitChuiZi : MonoBehaviour {

	
	ChooseMouse instance;

	// Use this for initialization
	void Start ()
	{
		instance = GameObject.Find ("MoleAll").GetComponent<ChooseMouse>();
	}
	
	public void OnHandUp()
	{
		instance.WaitChuiZiUp();
	}
}
