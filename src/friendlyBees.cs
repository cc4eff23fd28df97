/*
 * A bee swarm that drifts right while matching the player's height until an Enemy enters its
 * trigger, then chases that enemy and sends it gotHit at most every half second while they
 * overlap. The trigger sphere shrinks to 0.4 while chasing and is set to 10 once the target is
 * gone. After ten idle seconds, or more than ten hits, it stops its particles and is destroyed a
 * second later.
 */
using UnityEngine;
using System.Collections;

public class friendlyBees : MonoBehaviour {
	public GameObject beeParticle;
	private GameObject target;
	private bool isAggro = false;
	private SphereCollider col;
	private float hurtCounter = 0.0f;
	private bool canHurt = true;
	private int damageCounter = 0;
	private CharacterController controller;
	private float deathCounter = 0.0f;
	private GameObject player;
	
	void Start () {
		col = (SphereCollider)GetComponent(typeof(SphereCollider));
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		player = GameObject.Find("Player");
		// Needs an object named Player; the swarm never collides with it.
		Physics.IgnoreCollision(player.transform.collider, collider);
	}
	
	void Update() {
		if(isAggro && target != null) {
			hurtCounter += Time.deltaTime;
			if(hurtCounter > 0.5f) {
				canHurt = true;
				hurtCounter = 0;
			}
			Vector3 direction = (target.transform.position - transform.position).normalized;
			// Moves five units per second straight toward the target.
			Vector3 moveBy = direction * 5 * Time.deltaTime;
			controller.Move(moveBy);
		}
		
		if(isAggro && target == null) {
			isAggro = false;
			col.radius = 10;
		}
		
		//most not keep flying up
		if(isAggro == false) {
			deathCounter += Time.deltaTime;
			
			// Within half a unit of the player's height the swarm flies level; otherwise it climbs
			// or sinks one unit per second, drifting right at three either way.
			if(player.transform.position.y > transform.position.y + 0.5f)
				controller.Move(new Vector3(3 * Time.deltaTime, 1 * Time.deltaTime, 0));
			if(player.transform.position.y < transform.position.y - 0.5f)	
				controller.Move(new Vector3(3 * Time.deltaTime, -1 * Time.deltaTime, 0));
			if(player.transform.position.y > transform.position.y - 0.5f	&& player.transform.position.y < transform.position.y + 0.5f)		
				controller.Move(new Vector3(3 * Time.deltaTime * 1, 0, 0));
			
			//auto death after a while - attempting to have them disappear if they aren't activated
			if(deathCounter > 10) {
				StartCoroutine(setupDeath());
			}
		}
	} 
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Enemy" && isAggro == false) {
			// Finding an enemy resets the idle timer, so a chasing swarm does not time out.
			deathCounter = 0;
			isAggro = true;
			target = other.gameObject;
			col.radius = 0.4f;
		}
	}
	
	void OnTriggerStay(Collider other) {
		if(other.tag == "Enemy" && canHurt == true) {
			// Each hit sends a damage of 1; Update reopens canHurt 0.5 seconds later.
			other.BroadcastMessage("gotHit", 1, SendMessageOptions.DontRequireReceiver);
			canHurt = false;
			hurtCounter = 0.0f;
			damageCounter += 1;
			
			if(damageCounter > 10) {
				StartCoroutine(setupDeath());
			}
		}
	}
	
	//soft death
	IEnumerator setupDeath() {
		beeParticle.particleSystem.Stop();
		yield return new WaitForSeconds(1.0f);
		Destroy(gameObject);
	}
}
