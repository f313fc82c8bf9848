using UnityEngine;
using System.Collections;

/// <summary>
/// Round state of the whack-a-mole game: the first opening mole starts it, and each hit moves the
/// catch count, up for a good mole and down for a bad one.
/// </summary>
public class Mole_Manager : MonoBehaviour {

	public bool Play;
	public int CatchCount;

	public void GO()
	{
		Play = true;
	}

	public void CatchCount_Up(bool BedMole)
	{
		if(BedMole)
		{
			CatchCount--;
		}
		else
		{
			CatchCount++;
		}
	}
}
