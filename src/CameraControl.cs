/*
 * Pans and zooms the orthographic camera on this object from FingerGestures events. A long press
 * repeats ScaleCamera every 0.03 seconds until the finger lifts. A drag moves the camera by how
 * far the finger's world point has shifted since the drag began, clamped to x -10..40 and y -6..6,
 * and only while SceneScale is true.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

	private Camera CurrentCamera;
	private Vector3 startDragPosition;
	private bool isScale = true;
	public static bool SceneScale = true;
	// Use this for initialization
	
	void Start () {
		CurrentCamera = GetComponent<Camera> ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	void OnEnable(){
		FingerGestures.OnFingerLongPress += OnFingerLongPress;
		FingerGestures.OnFingerUp += OnFingerUp;
		
		FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += OnFingerDragMove;
	}
	
	void OnDisable(){
		FingerGestures.OnFingerLongPress -= OnFingerLongPress;
		FingerGestures.OnFingerUp -= OnFingerUp;
		
		FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= OnFingerDragMove;
	}
	
	Vector3 GetWorldPos( Vector2 screenPos ){
		Camera cam = Camera.main;
		// Depth is the z gap between this object and the main camera.
		float dist = Mathf.Abs( this.transform.position.z - cam.transform.position.z );

		Vector3 worldPos = cam.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, dist ) );
		
		return worldPos;
	}
	
	
	void OnFingerLongPress(int fingerIndex, Vector2 fingerPos) {
		InvokeRepeating ("ScaleCamera", 0, 0.03f);
	}	
	
	void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		CancelInvoke ("ScaleCamera");
	}	
	/// <summary>
	/// The zoom direction carries over between presses: a size of 5.05 drops to 4.95, is clamped to
	/// 5 and flips isScale, so later ticks grow toward 12.
	/// </summary>
	private void ScaleCamera(){
		if (isScale) {
			CurrentCamera.orthographicSize -=0.1f;
			if(CurrentCamera.orthographicSize < 5){
				CurrentCamera.orthographicSize = 5;
				isScale = false;
			}
		} else {
			CurrentCamera.orthographicSize +=0.1f;
			if(CurrentCamera.orthographicSize > 12){
				CurrentCamera.orthographicSize = 12;
				isScale = true;
			}
		}
	}
	
	void OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		//start position of the drag position
		startDragPosition = GetWorldPos (fingerPos);
	}
	
	void OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		//drags the camera
		Vector3 moveDir = startDragPosition - GetWorldPos(fingerPos);
		Vector3 newCameraPosition = CurrentCamera.transform.position;
		newCameraPosition.x += moveDir.x;
		if(newCameraPosition.x > 40){
			newCameraPosition.x = 40;
		}
		if(newCameraPosition.x < -10){
			newCameraPosition.x = -10;
		}
		newCameraPosition.y += moveDir.y;
		if(newCameraPosition.y > 6){
			newCameraPosition.y = 6;
		}
		if(newCameraPosition.y < -6){
			newCameraPosition.y = -6;
		}
		
		if(SceneScale){
			CurrentCamera.transform.position = newCameraPosition;
		}
	}
}
