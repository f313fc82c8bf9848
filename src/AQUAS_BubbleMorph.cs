/*
 * Loops two blend shapes on the attached SkinnedMeshRenderer. Each frame the timer grows and picks
 * a quarter: shape 0 runs 0, 50, 100, 50, 0 while shape 1 runs 50, 0, 50, 100, 50.
 */
using UnityEngine;

public class AQUAS_BubbleMorph : MonoBehaviour {
	[Header("Duration of a full morphing cycle")]
	[Space(5)]
	public float tTarget;

	private float t;
	private float t2;

	private SkinnedMeshRenderer skinnedMeshRenderer;

	void Start ()
	{
	// Update relies on this cached renderer, so the object needs a SkinnedMeshRenderer.
	skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
	}
	
	void Update () 
	{
		t += Time.deltaTime;
		t2 += Time.deltaTime;
		
		// A full cycle lasts 2 × tTarget in four quarters, e.g. tTarget 4 gives 8 s. The Lerp
		// fraction is measured from each quarter's start.
		if(t < tTarget/2)
			{
			skinnedMeshRenderer.SetBlendShapeWeight(0, Mathf.Lerp(0, 50, t/(tTarget/2)));
			skinnedMeshRenderer.SetBlendShapeWeight(1, Mathf.Lerp(50, 0, t/(tTarget/2)));
			}
		
		else if(t >= tTarget/2 && t < tTarget)
			{
			skinnedMeshRenderer.SetBlendShapeWeight(0, Mathf.Lerp(50, 100, (t - tTarget/2)/(tTarget/2)));
			skinnedMeshRenderer.SetBlendShapeWeight(1, Mathf.Lerp(0, 50, (t - tTarget/2)/(tTarget/2)));
			}
			
		else if(t >= tTarget && t < tTarget * 1.5f)
			{
			skinnedMeshRenderer.SetBlendShapeWeight(0, Mathf.Lerp(100, 50, (t - tTarget)/(tTarget/2)));
			skinnedMeshRenderer.SetBlendShapeWeight(1, Mathf.Lerp(50, 100, (t - tTarget)/(tTarget/2)));
			}
			
		else if(t >= tTarget * 1.5f && t < tTarget * 2)
			{
			skinnedMeshRenderer.SetBlendShapeWeight(0, Mathf.Lerp(50, 0, (t - tTarget * 1.5f)/(tTarget/2)));
			skinnedMeshRenderer.SetBlendShapeWeight(1, Mathf.Lerp(100, 50, (t - tTarget * 1.5f)/(tTarget/2)));
			}
			
		else
			{
			// The frame that wraps sets no weights, and any time past 2 × tTarget is dropped, e.g.
			// tTarget 4 and t 8.02 restart at 0.
			t = 0;
			}
	}
}
