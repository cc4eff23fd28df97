/*
 * Makes a fireball that grows in place, then flies straight at the target from getTarget. It
 * damages the player or a Friendly object it touches and spawns impactParticle when it ends.
 */
using UnityEngine;

[System.Serializable]
public class ghostFireball : MonoBehaviour {

	public GameObject impactParticle;
	public float speed = 14;
	public int damageAmount = 4;
	private bool shotBall;
	private float scale;
	private GameObject target;
	private CharacterController controller;
	private Vector3 dir;
	
	// Use this for initialization
	void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	// Update is called once per frame
	void Update () {
		if (scale < 1 && !shotBall) {
			// Scale rises 2.2 per second, so reaching full size takes about 0.45 s.
			scale += Time.deltaTime * 2.2f;
			if (scale >= 1) {
				shotBall = true;
				scale = 1;
				// The ball detaches and aims only at this moment. With no target, dir stays zero.
				if (target != null) {
					transform.parent = null;
					dir = (target.transform.position - transform.position).normalized;
				}
			}
			if (transform.parent != null) {
				// Dividing by the parent's scale keeps the ball's world size equal to scale while
				// it is parented.
				transform.localScale = new Vector3(scale / transform.parent.transform.localScale.x,scale / transform.parent.transform.localScale.y,scale / transform.parent.transform.localScale.z);
			} else {
				transform.localScale = new Vector3(scale, scale, scale);
			}
		}
		if (shotBall) {
			controller.Move(dir * Time.deltaTime * speed);
			// The ball keeps flying only while both its x and y velocity are nonzero. Otherwise it
			// bursts and is destroyed.
			if (controller.velocity.x != 0) {
				if (controller.velocity.y != 0) {
					return;
				}
			}
			if (impactParticle != null) Instantiate(impactParticle, transform.position, Quaternion.Euler(0,0,0));
			Destroy(gameObject);
		}
	}
	
	void getTarget(GameObject other) {
		target = other;
	}
	
	void OnTriggerEnter(Collider other) {
		if (shotBall) {
			if (other.tag == "Player" || other.tag == "invisible") {
				other.SendMessage("OnDamage", damageAmount, SendMessageOptions.DontRequireReceiver);
				if (impactParticle != null) Instantiate(impactParticle, transform.position, Quaternion.Euler(0,0,0));
				Destroy(gameObject);
			}
			// Friendly objects take damage through gotHit, and the player through OnDamage.
			if (other.tag == "Friendly") {
				other.SendMessage("gotHit", damageAmount, SendMessageOptions.DontRequireReceiver);
				if (impactParticle != null) Instantiate(impactParticle, transform.position, Quaternion.Euler(0,0,0));
				Destroy(gameObject);
			}
		}
	}
}
