/*
 * Damages a pig by the squared relative speed of each collision. Two speed bands swap its sprite.
 * Anything above the third threshold knocks it out, adds 500 to UIControl.Grade and plays
 * PigDieSound. Crossing x 35 in Update also knocks it out, but gives no score.
 */
using UnityEngine;

public class Pig1 : MonoBehaviour {

	// Use this for initialization
	public float damageImpactSpeedSqr1;
	public float damageImpactSpeedSqr2;
	public float damageImpactSpeedSqr3;
	public float damageImpactSpeedSqr4;
	public Sprite sprite1;
	public Sprite sprite2;
	public Sprite sprite3;
	UIControl UIInstance;
	SpriteRenderer spriteRenderer;
	public AudioClip PigDieSound;
	void Start () {
		// Needs an object named UIControl that has a UIControl component at start, since scoring
		// goes through it.
		UIInstance = GameObject.Find ("UIControl").GetComponent<UIControl> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (this.transform.position.x > 35) {
			spriteRenderer.enabled = false;
			this.GetComponent<Collider2D>().enabled = false;
			this.GetComponent<Rigidbody2D>().isKinematic = true;
			this.GetComponent<ParticleSystem>().Play();
			this.transform.tag = "Untagged";
		}
	}
	
	private void OnCollisionEnter2D(Collision2D collision){
		float impactSpeedSqr = collision.relativeVelocity.sqrMagnitude;
		// Squared speeds avoid a square root, so each threshold is a squared value: 100 means
		// speed 10. A speed exactly equal to a threshold falls in no band.
		if (impactSpeedSqr > damageImpactSpeedSqr1 && impactSpeedSqr < damageImpactSpeedSqr2) {
			spriteRenderer.sprite = sprite1;
		}
		
		if (impactSpeedSqr > damageImpactSpeedSqr2 && impactSpeedSqr< damageImpactSpeedSqr3) {
			spriteRenderer.sprite = sprite2;
		}
		if (impactSpeedSqr > damageImpactSpeedSqr3) {
			spriteRenderer.enabled = false;
			this.GetComponent<Collider2D>().enabled = false;
			this.GetComponent<Rigidbody2D>().isKinematic = true;
			this.GetComponent<ParticleSystem>().Play();
			this.transform.tag = "Untagged";
			// The collider goes off first, so the engine sends this pig no further hits.
			UIInstance.Grade += 500;
			this.GetComponent<AudioSource>().clip = PigDieSound;
			this.GetComponent<AudioSource>().Play();
		}
		
	} 
	
	private void DestroyBird(){
		Destroy (this.gameObject);
	}
}
