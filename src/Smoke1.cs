using UnityEngine;

/// <summary>
/// Removes the smoke object smokeTime seconds after it spawns.
/// </summary>
public class Smoke1 : MonoBehaviour {
	public float smokeTime = 3f;
	// Use this for initialization
	void Start () {
		Invoke("DestroySelf",smokeTime);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void DestroySelf(){
		Destroy (this.gameObject);
	}
}
