/*
 * Lets a CharacterController push non-kinematic rigidbodies it runs into, setting their velocity
 * to its horizontal move direction times pushPower.
 */
using UnityEngine;

[System.Serializable]
public class objectPusher : MonoBehaviour {
	
	public float pushPower = 4.0f;
	
	public virtual void OnControllerColliderHit (ControllerColliderHit hit) {
		
		Rigidbody body = hit.collider.attachedRigidbody;
		
		if(body == null || body.isKinematic) {
			return;
		}
		
		// Hits while moving mostly downward, such as landing on a body, push nothing.
		if(hit.moveDirection.y < -0.3) {
			return;
		}
		
		Vector3 pushDir = new Vector3(hit.moveDirection.x, 0.0f, hit.moveDirection.z);
		
		body.velocity = pushDir * pushPower;
	}
}
