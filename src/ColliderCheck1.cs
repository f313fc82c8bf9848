using UnityEngine;

/// <summary>
/// Second grab target: counts finger contacts and sets isCanPick once three touch at once.
/// </summary>
public class ColliderCheck1 : MonoBehaviour {

	int fingernum;
	private bool isCanMove;
	private fisttestmove instance;
	private GameObject woodImage;
	public bool isInit;
	void Start () 
	{
		instance = GameObject.Find ("HandControll").GetComponent<fisttestmove> ();
		woodImage = GameObject.Find("woodImage");
	}
	private float time;
	// Update is called once per frame
	void Update () 
	{
		// isCanMove is private and nothing sets it, so this branch does not run.
		if (isCanMove) 
		{
			time += Time.deltaTime;
			instance.isCanPick = true;
			if (time > 2f) 
			{
				time = 0f;
				instance.state = 2;
			}
		}

	}
		
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "finger") 
		{
			fingernum++;
			Debug.Log ("进入了" + other.name);
			if (fingernum >= 3) 
			{
				instance.isCanPick = true;
			}
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "finger") 
		{
			fingernum--;
		}
	}
}
