/*
 * Handles a song-selection button: SongChoose reads the song number from this object's name and
 * starts it on the TipMoveChange that Start found on TipAll, then plays a button sound and hides
 * the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class songchoose : MonoBehaviour {

	// Use this for initialization
    private TipMoveChange startSong;
	void Start () {
        startSong = GameObject.Find("TipAll").transform.GetComponent<TipMoveChange>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SongChoose()
    {
            // Takes the fifth character of the name, e.g. "song2" gives 2; Substring throws if the
            // name is shorter than five characters, and int.Parse throws if that character is not
            // a digit.
            int songNumber = int.Parse(transform.name.Substring(4,1));
            startSong.ChooseSong(songNumber);
            GameObject buttonSound = Instantiate(Resources.Load("ButtonSound")) as GameObject;
            GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(false);
    }

    IEnumerator waittime(GameObject voice, float waittime)
    {
        yield return new WaitForSeconds(waittime);
        Destroy(voice);
    }
}
