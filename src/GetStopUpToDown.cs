/*
 * Each call flips a pause flag, setting Time.timeScale to 0 when paused and 1 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetStopUpToDown : MonoBehaviour 
{
	
	bool isStop;   

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void PressStopUpToDown (string any) 
	{
		
		isStop = !isStop;
		
		if(isStop)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}
}
