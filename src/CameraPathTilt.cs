/*
 * Adds a tilt, 60 by default, to a camera path point; also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraPathTilt : CameraPathPoint
{
	public float tilt = 60f;
}
