/*
 * Holds a color and a key code set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class StringButton: MonoBehaviour
{
	public Color Color;
	
	public KeyCode Key;
}
