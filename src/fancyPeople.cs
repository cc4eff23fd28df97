/*
 * Moves a character with a CharacterController: after lostFlower it follows the first player it
 * touched, walking left only while that player is more than distanceFromDeer away and to its left,
 * and doRunIn switches it to running right for runInTime seconds, then standing. presentFlower
 * shows its flower and starts the heart; lostFlower tells the heart holder and breaks the heart,
 * then after half a second starts following and enables the church trigger.
 */
using UnityEngine;
using System.Collections;

public class fancyPeople : MonoBehaviour {

public bool holdingFlower;
public GameObject flowerItem;
public GameObject heartHolder;
public GameObject churchTrigger;
public bool hasHeart;
public GameObject heartObject;
public float distanceFromDeer = 4.0f;
public float speed = 6.0f;
public float runInTime = 1.0f;
private float yVel;
private float xMove;

private CharacterController controller;
private GameObject target;
private bool followTarget;
private float origX;

private bool inChurch;
private bool churchRun;

	public void Start () {
		controller = GetComponent<CharacterController>();
		// origX is kept positive, so -origX faces left and origX faces right.
		origX = transform.localScale.x;
		if (origX < 0)
			origX *= -1;
	}
	
	public void Update () {
	
		// Gravity of 50 units per second squared while airborne; when grounded a small downward
		// speed of 3 holds it to the floor.
		if (!controller.isGrounded)
			yVel -= 50 * Time.deltaTime;
		else
			yVel = -3;
			
		if (!inChurch){
		if (followTarget){
			float tempDist = transform.position.x - target.transform.position.x;
			if (tempDist < 0)
				tempDist *= -1;
			if (tempDist > distanceFromDeer){
			// Only a target to the left is walked toward; a target to the right leaves it
			// standing.
			if (transform.position.x > target.transform.position.x){
				Vector3 tempNewScale = transform.localScale;
				tempNewScale.x = -origX;
				transform.localScale = tempNewScale;
				xMove = -speed;
			}
			else
				xMove = 0;
			}
			else
				xMove = 0;
		}	
		}
		else{
			if (churchRun)
				xMove = speed;
			else
				xMove = 0;
		}
		
		controller.Move(new Vector3(xMove * Time.deltaTime, yVel * Time.deltaTime, 0));
	}
	
	public void presentFlower(){
		if (holdingFlower){
			flowerItem.SetActive(true);
			BroadcastMessage("holdingFlower", SendMessageOptions.DontRequireReceiver);
			heartHolder.BroadcastMessage("activateHeart", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public IEnumerator lostFlower(){
		if (holdingFlower)
		heartHolder.SendMessage("lostFlower", SendMessageOptions.DontRequireReceiver);
		if (hasHeart)
			heartObject.SendMessage("breakHeart", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		followTarget = true;
		if (churchTrigger != null)
			churchTrigger.SetActive(true);
	}
	
	public void OnTriggerEnter(Collider other){
		if (target == null)
			if (other.tag == "Player" || other.tag == "invisible")
				target = other.gameObject;
		if (other.tag == "Player" || other.tag == "invisible" || other.tag == "Enemy" || other.tag == "Friendly"){
			// Players and other tagged characters have their colliders ignored so they pass
			// through this one.
			if (other.collider != collider)
				Physics.IgnoreCollision(other.collider, collider);
		}
	}

	public IEnumerator doRunIn(){
		inChurch = true;
		churchRun = true;
		Vector3 tempScale = transform.localScale;
		tempScale.x = origX;
		transform.localScale = tempScale;
		yield return new WaitForSeconds(runInTime);
		churchRun = false;
	}
}
