using UnityEngine;

/// <summary>
/// Grabbable object: two finger contacts attach it to the hand, draw it in, and report to
/// fisttestmove through state.
/// </summary>
public class ColliderCheck : MonoBehaviour {

	private bool isOne;
	private  bool isTwo;
	public bool move;
	private int fingernum;
	int removeFingerNum = 5;
	private fisttestmove instance;
	private Rigidbody thingRigibody;
	private Vector3 target;
	private float time;
	void Start()
	{
		instance = GameObject.Find ("HandControll").GetComponent<fisttestmove> ();
		thingRigibody = this.gameObject.GetComponent<Rigidbody> ();
	}
	// Update is called once per frame
	void Update () 
	{
		if (isTwo&&!move) 
		{
			time += Time.deltaTime;
			// Parenting to the hand makes the object follow it, and kinematic stops physics from
			// pulling it away meanwhile.
			this.transform.parent = GameObject.Find("hand_right_prefab").transform;
			thingRigibody.isKinematic = true;
			target = new Vector3 (260.5f, 15.0f , 218.0f);
			// Eases 3% of the remaining distance per frame, so the approach is framerate
			// dependent.
			this.transform.position = new Vector3(Mathf.Lerp(this.transform.position.x , target.x ,0.03f),Mathf.Lerp(this.transform.position.y , target.y ,0.03f),Mathf.Lerp(this.transform.position.z , target.z , 0.03f));
			instance.isCanPick = true;
			// After 1.5 s of holding, the pick counts as done: state 2 is reported and the hold
			// ends, the object staying on the hand until it is dropped at the target.
			if (time > 1.5f) 
			{
				time = 0;
				instance.state = 2;
				isTwo = false;
			}
		}
		// Drop path: releases the object to physics and moves the shared state from 1 to 3.
		if (!isTwo&&move&&instance.state == 1) 
		{
			this.transform.parent = null;
			thingRigibody.isKinematic = false;
			instance.state = 3;
		}
	}
	void OnTriggerEnter(Collider other)
	{

		if (!move&&other.tag == "finger") 
		{
			// Counts the fingers touching now; OnTriggerExit takes a leaving finger off again.
			fingernum++;
			Debug.Log ("进入了" + other.name);
			if (fingernum >= 2) 
			{
				isTwo = true;
			}

		}
		if (other.name == "Trash Can") 
		{
			
			Destroy (this.gameObject);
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
