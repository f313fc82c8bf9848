/*
 * Drives an outline on this object's SpriteRenderer through a MaterialPropertyBlock: on enable and
 * every frame it sets _Outline to 1 with _OutlineColor from color, and on disable it sets _Outline
 * to 0.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MiaoBian : MonoBehaviour
{
	public Color color = Color.white;
	private SpriteRenderer spriteRenderer;

	void OnEnable()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		UpdateOutline(true);
	}

	void OnDisable()
	{
		UpdateOutline(false);
	}

	void Update() 
	{
		UpdateOutline(true);
	}

	void UpdateOutline(bool outline)
	{
		var mpb = new MaterialPropertyBlock();
		spriteRenderer.GetPropertyBlock(mpb);
		mpb.SetFloat("_Outline", outline ? 1f : 0);
		mpb.SetColor("_OutlineColor", color);
		spriteRenderer.SetPropertyBlock(mpb);
	}
}
