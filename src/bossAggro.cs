/*
 * Passes Player or invisible objects entering this trigger up to newTarget handlers, optionally
 * stopping them from colliding with the parent.
 */
using UnityEngine;

[System.Serializable]

public class bossAggro : MonoBehaviour {
	
	public bool ignorePhysics;
	
	public void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" || other.tag == "invisible") {
			
			if (ignorePhysics) {
				Physics.IgnoreCollision(transform.parent.collider, other.collider);
			}
			
			SendMessageUpwards("newTarget", other.gameObject);
		}
	}
	

}
