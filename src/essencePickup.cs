/*
 * A pickup that ignores collisions with other pickups and with the player, arms itself half a
 * second after start, and when touched by an object tagged Player or invisible sends doEssence to
 * it, spawns takeParticle and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class essencePickup : MonoBehaviour {
	public GameObject takeParticle;
	private GameObject cam;
	private bool canPickup;
	private GameObject target;
	// Use this for initialization
	IEnumerator Start () {
		for (int i = 0; i < GameObject.FindGameObjectsWithTag("pickup").Length; i++) {
			GameObject thePickup = GameObject.FindGameObjectsWithTag("pickup")[i];
			if(thePickup.transform != transform) {
				Physics.IgnoreCollision(thePickup.collider, collider);
			}
		}
		target = GameObject.FindGameObjectWithTag("Player");
		// An object tagged invisible is used as the target when no Player-tagged object is found.
		if(target == null) {
			target = GameObject.FindGameObjectWithTag("invisible");
		}
		Physics.IgnoreCollision(target.collider, collider);
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		// The half-second wait keeps the pickup from being taken in the moment it appears.
		yield return new WaitForSeconds(0.5f);
		canPickup = true;
	}
	
	void OnTriggerEnter(Collider other) {
		// && binds tighter than ||, so either tag needs canPickup; clearing it first keeps a
		// second trigger from counting again.
		if(other.tag == "Player" && canPickup == true || other.tag == "invisible" && canPickup == true) {
			canPickup = false;
			other.BroadcastMessage("doEssence", new Vector2(16,16),SendMessageOptions.DontRequireReceiver);
			Vector3 vec = cam.camera.WorldToScreenPoint(transform.position); 
			vec.x = vec.x / Screen.width; 
			vec.y = vec.y / Screen.height; 
			vec.z = 0;
			
			Instantiate(takeParticle, transform.position, Quaternion.Euler(0,0,0));
			Destroy(gameObject);
		}
		// Enemies and friendlies that touch it ignore this collider from then on.
		if(other.tag == "Enemy" || other.tag == "Friendly") {
			Physics.IgnoreCollision(other.collider, collider);
		}
	}
	
	/// <summary>
	/// Destroys the pickup when it is told it was already used.
	/// </summary>
	void alreadyUsed() {
		Destroy(gameObject);
	}
}
