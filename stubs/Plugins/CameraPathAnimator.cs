// Stand-in for the Camera Path Animator plug-in: the animator the piano turns on, and the path point base class.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour { }

public class CameraPathPoint : MonoBehaviour { }
