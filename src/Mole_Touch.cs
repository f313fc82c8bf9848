/*
 * Per-mole handlers that play the pop-up sound and start the manager's game if it is not yet
 * playing. They also set the shared ChooseMouse flags on MoleAll to stop or re-arm hit detection.
 */
using UnityEngine;
using System.Collections;

public class Mole_Touch : MonoBehaviour {
	
	private Animator _anim;
	private bool touch_possible;
	public AudioClip[] audios;
	
	private Mole_Manager mm;
	private bool BedMole;
	
	ChooseMouse instance;

	// Use this for initialization
	void Start () 
	{
		_anim = GetComponent<Animator>();
		mm = FindObjectOfType<Mole_Manager>();
		instance = GameObject.Find ("MoleAll").GetComponent<ChooseMouse>();
	}
	
	public void Open()
	{
		touch_possible = true;
		GetComponent<AudioSource>().clip = audios[0];
		GetComponent<AudioSource>().Play();
		if(!mm.Play)
		{
			mm.GO ();
		}
	}
	
	public void Close()
	{
		// Stops hit checks until ChooseMouse.Choose clears StopCheck for the next mole.
		instance.canchoose = true;
		instance.StopCheck = true;
	}

	public IEnumerator PerfectClose()
	{
		yield return new WaitForSeconds(0.1f);
	}
	

	public void OnMouseDown()
	{
	}
	public void Choose()
	{
		instance.Choose();
	}

	public void CanMoveChuiZi()
	{
		instance.canchoose = true;
		instance.canmove = true;
	}
}
