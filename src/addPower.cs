/*
 * Pickup that drifts 0.01 toward negative x each frame while z swings up to 0.5 above its start;
 * touching Connon switches the cannon to bullet2 shots.
 */
using UnityEngine;

public class addPower : MonoBehaviour {
    fire connon;
    float x;
    float z;
	void Start () {
        x = transform.position.x;
        z = transform.position.z;
        connon = GameObject.Find("Connon").GetComponent<fire>();
	}
	
	// Update is called once per frame
	void Update () {
        x -= 0.01f;
        transform.position = new Vector3(x, 0.225f, z + Mathf.PingPong(Time.time/2, 0.5f));
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Connon")
        {
            connon.attackModel = 2;
            Destroy(this.gameObject);
        }
    }
}
