/*
 * Stages wood damage by the squared relative speed of each collision. Three bands show sprite1 to
 * sprite3 in turn. Anything above damageImpactSpeedSqr4 hides the piece, disables its collider,
 * makes it kinematic and plays particles and WoodSound. Nothing is scored.
 */
using UnityEngine;

public class Wood2 : MonoBehaviour {
	
	// Use this for initialization
	public float damageImpactSpeedSqr1;
	public float damageImpactSpeedSqr2;
	public float damageImpactSpeedSqr3;
	public float damageImpactSpeedSqr4;
	public Sprite sprite1;
	public Sprite sprite2;
	public Sprite sprite3;
	SpriteRenderer spriteRenderer;
	public AudioClip WoodSound;
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnCollisionEnter2D(Collision2D collision){
		float impactSpeedSqr = collision.relativeVelocity.sqrMagnitude;
		// Thresholds are squared speeds, so 100 stands for speed 10. The bands need the thresholds
		// to rise from 1 to 4, and a speed that equals one of them exactly changes nothing.
		if (impactSpeedSqr > damageImpactSpeedSqr1 && impactSpeedSqr < damageImpactSpeedSqr2) {
			spriteRenderer.sprite = sprite1;
		}
		
		if (impactSpeedSqr > damageImpactSpeedSqr2 && impactSpeedSqr< damageImpactSpeedSqr3) {
			spriteRenderer.sprite = sprite2;
		}
		if (impactSpeedSqr > damageImpactSpeedSqr3 && impactSpeedSqr< damageImpactSpeedSqr4) {
			spriteRenderer.sprite = sprite3;
		}
		if (impactSpeedSqr > damageImpactSpeedSqr4) {
			spriteRenderer.enabled = false;
			this.GetComponent<Collider2D>().enabled = false;
			this.GetComponent<Rigidbody2D>().isKinematic = true;
			this.GetComponent<ParticleSystem>().Play();
			this.GetComponent<AudioSource>().clip = WoodSound;
			this.GetComponent<AudioSource>().Play();
		}
		
	} 
	
	private void DestroyBird(){
		Destroy (this.gameObject);
	}
}
