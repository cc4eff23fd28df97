/*
 * Runs a hanging hazard that eases 2 units down from its starting height. It shakes for 2 seconds
 * after an object tagged Player or invisible touches it, or after a gotHit message, and then
 * falls. It shatters on an object named stalactiteStopper, after 3 seconds of falling, or on an
 * object named headTrigger, whose parent is sent stalactiteHit.
 */
using UnityEngine;
using System.Collections;

public class stalactite : MonoBehaviour {
	public GameObject breakParticle;
	private bool falling;
	private bool shaking;
	private Vector3 vel;
	private float origY;
	private float origX;
	private float goTime;
	private CharacterController controller;
	private float counter;
	void Start () {
		controller = GetComponent<CharacterController>();
		origY = transform.position.y;
		origX = transform.position.x;
	}

	void Update () {
		if (falling==false) {
			// goTime/2 makes the Lerp factor reach 1 after 2 seconds; because the Lerp starts from
			// the current height, the drop slows as it nears origY-2.
			goTime = goTime+Time.deltaTime/2;
			float tempY = Mathf.Lerp(transform.position.y,origY-2,goTime);
			Vector3 posY = transform.position;
			posY.y = tempY;
			transform.position = posY;
		}
		if (shaking==true) {
			int frequency = 30;
			float divisor = 10;
			// Shaking swings x by up to 0.1 either side of origX.
			float offset = Mathf.Sin(frequency*Time.time)/divisor;
			float tempX = origX+offset;
			Vector3 posX = transform.position;
			posX.x = tempX;
			transform.position = posX;
		}
		if (falling==true) {
			vel.y = vel.y-Time.deltaTime*50;
			controller.Move(vel*Time.deltaTime);
			counter = counter+Time.deltaTime;
			if (counter > 3) {
				Instantiate(breakParticle,transform.position,Quaternion.Euler(0,0,0));
				Destroy(gameObject);
			}
		}
	}

	IEnumerator gotHit(int amount) {
		shaking = true;
		yield return new WaitForSeconds(2);
		shaking = false;
		falling = true;
	}
	
	IEnumerator OnTriggerEnter(Collider other) {
		if (other.GetComponent<Collider>() != null && other.GetComponent<Collider>() != GetComponent<Collider>())
			Physics.IgnoreCollision(other.GetComponent<Collider>(),GetComponent<Collider>());
		if (other.tag == "Player" || other.tag == "invisible") {
			shaking = true;
			yield return new WaitForSeconds(2);
			shaking = false;
			falling = true;
		}
		if (other.name=="stalactiteStopper") {
			Instantiate(breakParticle,transform.position,Quaternion.Euler(0,0,0));
			Destroy(gameObject);
		}
		if (other.name=="headTrigger") {
			other.transform.parent.BroadcastMessage("stalactiteHit",SendMessageOptions.DontRequireReceiver);
			Instantiate(breakParticle,transform.position,Quaternion.Euler(0,0,0));
			Destroy(gameObject);
		}
	}
}
