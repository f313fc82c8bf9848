using UnityEngine;

public class mistakeMiss : MonoBehaviour {

	private float time;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Removes its own object about 0.5 s after its first frame.
        time += Time.deltaTime;
        if(time > 0.5f){
            Destroy(this.gameObject);
        }
	}
}
