/*
 * A bite trigger that sends enemyHit with attackPower, plus turtleBite, to any collider it
 * touches. For Enemy-tagged hits it plays a sound and spawns blood at the midpoint, then it
 * disables itself for half a second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class turtleBite : MonoBehaviour {
	
	public int attackPower = 1;
	private GameObject target;
	
	public GameObject bloodAnimation;
	public AudioClip attackSound;

	public void Awake () {
		
	}
	
	public void OnTriggerEnter (Collider other) {
			
		if (attackSound != null) {
			if (other.tag == "Enemy") {
				audio.PlayOneShot(attackSound);
			}
		}
		 
		// Turning the collider off first blocks repeat hits until resetAttack turns it back on 0.5
		// s later.
		collider.enabled = false;
		other.BroadcastMessage("enemyHit", attackPower, SendMessageOptions.DontRequireReceiver);
		other.BroadcastMessage("turtleBite", SendMessageOptions.DontRequireReceiver);
		
		if (other.tag == "Enemy") {
			Vector3 pos;
			if (transform.parent != null) {
				pos = (transform.parent.transform.position + other.transform.position)/2;
			} else {
				pos = (transform.position + other.transform.position)/2;
			}
			Instantiate(bloodAnimation, pos, Quaternion.Euler (0,0,0));
		}
		
		StartCoroutine(resetAttack());
		
	}
	
	public IEnumerator resetAttack () {
		yield return new WaitForSeconds(0.5f);
		collider.enabled = true;
	}


}
