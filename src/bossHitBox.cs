/*
 * Passes damage from a child hit box up to its ancestors. While a player stays inside, it sends
 * setupAttack at most once every quarter second, and canSend gates the cooldown.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class bossHitBox : MonoBehaviour {
	
	public bool canSend = true;
	
	public void Start () {
		// Stops the hit box from colliding physically with its own parent.
		Physics.IgnoreCollision(transform.parent.collider, transform.collider);
	}
	
	public void gotHit (int amount) {
		
		SendMessageUpwards("takeHealth", amount, SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnTriggerStay (Collider other) {
		if (canSend) {
			if (other.tag == "Player" || other.tag == "invisible") {
				canSend = false;
				SendMessageUpwards("setupAttack", SendMessageOptions.DontRequireReceiver);
				StartCoroutine(resetSend());
			}
		}
	}
	
	public IEnumerator resetSend () {
		yield return new WaitForSeconds(0.25f);
		canSend = true;
	}
	
}
