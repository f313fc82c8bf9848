/*
 * Loads the named scene on click and restores normal time speed.
 */
using UnityEngine;

public class SceneChanger : MonoBehaviour
{
	public string SceneName;
	void OnMouseDown()
	{
		Application.LoadLevel(SceneName);
		Time.timeScale = 1;
	}
}
