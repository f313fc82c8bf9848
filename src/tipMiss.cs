using UnityEngine;

public class tipMiss : MonoBehaviour {

    
	// Use this for initialization
	void Start ()
    {
	
	}
    float time;
    // Update is called once per frame
    void Update ()
    {
        time += Time.deltaTime;
        
        // Removes itself 5 s after its first Update.
        if (time>5)
        {
            Destroy(this.gameObject);
        }
	}
}
