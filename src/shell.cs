using UnityEngine;

public class shell : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        // Children are detached so they outlive the shell, which removes itself immediately.
        transform.DetachChildren();
        Destroy(this.gameObject);
    }
}
