/*
 * Falling UI item that moves 1.5 × speedLevel along its local down each frame, unscaled by frame
 * time, and is removed once y is below 13. When the object named role touches it, PandaClick gains
 * 100 points and one bamboo, a random sound and a GetBamboo effect play, and the item flips
 * through textures 1 to 16 before removing itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class bamboo : MonoBehaviour {
    PandaClick pandaClick;
    int speed;
    private bool isTrigger;
    RawImage qipao;
    float changetime;
    private float texnum = 1;
    private GameObject voice;
	// Use this for initialization
	void Start () {
        pandaClick = GameObject.Find("Main Camera").GetComponent<PandaClick>();
        // Read once, so later changes to speedLevel don't affect bamboo already falling.
        speed = pandaClick.speedLevel;
        qipao = transform.GetComponent<RawImage>();
    }
	
	// Update is called once per frame
	void Update () {
        if (transform.position.y<13)
        {
            Destroy(this.gameObject);
        }
        if (isTrigger)
        {
            changetime += Time.deltaTime;
            if (changetime > 0.05f)
            {
               
                transform.localScale = new Vector3(3, 3, 2);
                qipao.texture = Resources.Load("Panda/PandaTeXiao/" + texnum) as Texture;
                texnum++;
                changetime = 0;
                // Frames load every 0.05 s; after texture 16, texnum is 17, so the flip-book lasts
                // about 0.8 s.
                if (texnum > 16)
                {
                    Destroy(voice);
                    Destroy(this.gameObject);
                }
            }
            
        }
        else
        {
            transform.Translate(Vector3.up * -1.5f * speed);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // A bamboo already caught plays its effect and is not counted again.
        if (collision.name == "role" && !isTrigger)
        {

            pandaClick.gradeNum += 100;
            pandaClick.bambooNum++;
            // The integer range gives 0 to 4, so soundAll needs five clips.
            int num = Random.Range(0, 5);
            this.GetComponent<AudioSource>().clip = pandaClick.soundAll[num];
            this.GetComponent<AudioSource>().Play();
          voice=  (GameObject)Instantiate(Resources.Load("GetBamboo"));
            StartCoroutine(waittime(voice,1));
            isTrigger = true;
        }
    }

    IEnumerator waittime(GameObject voice,float waittime)
    {
        yield return new WaitForSeconds(waittime);
        Destroy(voice);
       
    }
}
