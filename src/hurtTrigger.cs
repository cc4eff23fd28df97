/*
 * A damage volume that hits whatever stays inside its trigger, then waits half a second before it
 * can hit again. Update re-arms canHurt 0.5 s after the last hit. OnTriggerStay sends OnDamage and
 * a camera shake to player-tagged colliders, gotHit or spikeHit to enemies and friendlies, and
 * thornsHit 8 with a sideways knockback to the object named wolverine-boss(Clone). Each hit spawns
 * blood midway between this object (or its parent) and the victim.
 */
using UnityEngine;

[System.Serializable]
public class hurtTrigger : MonoBehaviour {
	
	public GameObject blood;
	
	private float counter;
	private bool canHurt = true;
	
	private GameObject cam;

	public virtual void Update () {
		// Re-found every frame, so the player branch shakes whatever object currently sits at that
		// path.
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		
		counter += Time.deltaTime;
		
		if(counter > 0.5) {
			counter = 0;
			canHurt = true;
		}
	}
	
	public virtual void OnTriggerStay (Collider other) {
		// && binds tighter than ||, so this reads as (Player and canHurt) or (invisible and
		// canHurt).
		if(other.tag == "Player" && canHurt == true || other.tag == "invisible" && canHurt == true) {
			other.BroadcastMessage("OnDamage", 1, SendMessageOptions.DontRequireReceiver);
			cam.BroadcastMessage("startShaking", 0.33f, SendMessageOptions.DontRequireReceiver);
			
			Vector3 bloodPos;
			
			if(transform.parent != null) {
				bloodPos = (transform.parent.transform.position + other.transform.position) / 2;
			} else {
				bloodPos = (transform.position + other.transform.position) / 2;
			}
			
			if(blood != null) {
				Instantiate(blood, bloodPos, Quaternion.Euler(0,0,0));
			}
			
			// Disarming here also stops any other collider staying in the trigger this frame from
			// being hit until the timer re-arms.
			canHurt = false;
			counter = 0;
		}
		
		if(other.name != "wolverine-boss(Clone)") {
			if(other.tag == "Enemy" && canHurt == true || other.tag == "Friendly" && canHurt == true) {
				// The message depends on this object's own tag: spikeHit when tagged "spikes",
				// gotHit otherwise.
				other.BroadcastMessage(tag == "spikes" ? "spikeHit" : "gotHit", 1, SendMessageOptions.DontRequireReceiver);
				
				Vector3 bloodPos;
				
				if(transform.parent != null) {
					bloodPos = (transform.parent.transform.position + other.transform.position) / 2;
				} else {
					bloodPos = (transform.position + other.transform.position) / 2;
				}
				
				if(blood != null) {
					Instantiate(blood, bloodPos, Quaternion.Euler(0,0,0));
				}
				
				canHurt = false;
				counter = 0;
			}
		} else {
			if(canHurt == true) {
				other.BroadcastMessage("thornsHit", 8, SendMessageOptions.DontRequireReceiver);
				
				Vector3 bloodPos;
			
				if(transform.parent != null) {
					bloodPos = (transform.parent.transform.position + other.transform.position) / 2;
				} else {
					bloodPos = (transform.position + other.transform.position) / 2;
				}

				if(blood != null) {
					Instantiate(blood, bloodPos, Quaternion.Euler(0,0,0));
				}
				
				// A victim left of the hazard gets knockbackLeft; equal or greater x gets
				// knockbackRight.
				if(other.transform.position.x < transform.position.x) {
					other.SendMessage("knockbackLeft", SendMessageOptions.DontRequireReceiver);
				} else {
					other.SendMessage("knockbackRight", SendMessageOptions.DontRequireReceiver);
				}
				
				canHurt = false;
				counter = 0;
			}
		}
	}
}
