/*
 * Moves this object to wherever a finger touches down, listening to FingerGestures only while
 * enabled.
 */
using UnityEngine;

public class MoveToFinger : MonoBehaviour {

	void OnEnable()
	{
		FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler(OnFingerDown);
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler(OnFingerDown);
	}

	void OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{
		transform.position = GetWorldPos(fingerPos);
	}
	
	Vector3 GetWorldPos( Vector2 screenPos )
	{
		Camera cam = Camera.main;
		// Keeps the object's current depth by using its z distance from the camera.
		return cam.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - cam.transform.position.z) ) );
	}

}
