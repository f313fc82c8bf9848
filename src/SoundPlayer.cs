/*
 * Plays the clip at the given index on this object's AudioSource.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	public AudioClip[] Sound;
	
	public void SoundPlay(int Sound_Number)
	{
		GetComponent<AudioSource>().clip = Sound[Sound_Number];
		GetComponent<AudioSource>().Play();
	}
}
