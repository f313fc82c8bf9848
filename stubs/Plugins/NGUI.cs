// Stand-in for the NGUI plug-in's label and input widgets, kept as data.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIInput : MonoBehaviour
{
	public string value = "";
	public bool isSelected;
}
