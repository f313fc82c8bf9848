/*
 * Bullet that moves along its local up at speed units per second and is removed on touching an
 * enemy-tagged collider or when world x leaves -3 to 3.
 */
using UnityEngine;
public class buttle : MonoBehaviour
{

    public float speed;
    public float buttlePower = 1;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.Translate(Vector3.up*Time.deltaTime*speed);
        buttlelimit();
        
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "enemy")
        {
            Destroy(this.gameObject);
        }

    }

    protected void buttlelimit()
    {
        if (transform.position.x< -3 || transform.position.x >3)
        {
            Destroy(this.gameObject);
        }
    }
}
