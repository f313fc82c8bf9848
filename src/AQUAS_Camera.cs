/*
 * At start, turns on depth-texture rendering for the attached camera unless some depth mode is
 * already set.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("AQUAS/AQUAS Camera")]

public class AQUAS_Camera : MonoBehaviour {

	void Start () 
	{ 
	Set();
	}
	
	void Set ()
	{
	if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
	{
	GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
	}
	}
}
