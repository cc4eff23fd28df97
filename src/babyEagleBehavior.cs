/*
 * Drives a ground-bound chaser on the z = 0 plane with a CharacterController. Once newTarget locks
 * a target and broadcasts startAggro, the chaser jumps if the target is over 3 units above and
 * within 2 horizontally. Otherwise it walks toward the target while farther than attackDistance,
 * or starts a lunge with a 1.5 s cooldown. Horizontal motion blends from oldVel to vel as goTime
 * reaches 1, which takes about a third of a second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class babyEagleBehavior : MonoBehaviour
{
	public float speed;
	public float jumpHeight = 8;
	public float attackDistance = 2;
	
	private GameObject target;
	private CharacterController controller;
	private Vector3 oldVel;
	private Vector3 vel;
	private float goTime;
	private bool isAggro;
	
	private float origX;
	private bool goingLeft;
	private bool goingRight;
	
	private bool isAttacking;
	private bool canAttack = true;
	private float attackCounter;
	
	void Start ()
	{
		origX = transform.localScale.x;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	void Update ()
	{
		float distX;
		Vector3 position = transform.position;
		transform.position = position = new Vector3(position.x, position.y, 0);
		// Between -0.25 and 0.25 both tests pass and the second wins, so a stationary body faces
		// origX.
		if (controller.velocity.x < 0.25f)transform.localScale = new Vector3(-origX, transform.localScale.y, transform.localScale.z);
		if (controller.velocity.x > -0.25f)transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
		
		if (controller.isGrounded == false)
		{
			vel.y -= 50 * Time.deltaTime;
		}
		else
		{
			vel.y = -1;
		}
		
		if (isAggro == true)
		{
			distX = target.transform.position.x - transform.position.x;
			if (distX < 0) distX *= -1;
			
			if (target.transform.position.y > transform.position.y + 3 && distX < 2)
			{
				if (controller.isGrounded == true)
				{
					oldVel.x = 0;
					vel.x = 0;
					goingLeft = false;
					goingRight = false;
					doJump();
				}
			}
			else if (distX > attackDistance)
			{
				// goingLeft and goingRight latch the chosen side, so vel and oldVel are reset only
				// when the target switches sides, not every frame.
				if (target.transform.position.x < transform.position.x && goingLeft == false)
				{
					goingLeft = true;
					goingRight = false;
					oldVel = controller.velocity;
					vel = new Vector3(-speed, vel.y, 0);
					goTime = 0;
				}
				
				if (target.transform.position.x > transform.position.x && goingRight == false)
				{
					goingLeft = false;
					goingRight = true;
					oldVel = controller.velocity;
					vel = new Vector3(speed, vel.y, 0);
					goTime = 0;
				}
			}
			else
			{
				if (isAttacking == false && canAttack == true)
				{
					isAttacking = true;
					canAttack = false;
					StartCoroutine(doAttack());	
				}
			}
		}
		
		if (canAttack == false)
		{
			attackCounter += Time.deltaTime;
			if (attackCounter > 1.5f)
			{
				canAttack = true;
				attackCounter = 0;
			}
		}
		
		goTime += Time.deltaTime * 3;
		controller.Move(new Vector3(Mathf.Lerp(oldVel.x * Time.deltaTime, vel.x * Time.deltaTime, goTime), vel.y * Time.deltaTime, 0));
	}
	
	void newTarget(GameObject other)
	{
		if (isAggro == false)
		{
			BroadcastMessage("startAggro", other);
			target = other;
			isAggro = true;
		}
	}
	
	IEnumerator doAttack()
	{
		BroadcastMessage("doGroundAttack", SendMessageOptions.DontRequireReceiver);
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
		// The lunge starts at 4×speed toward the target, and the Lerp eases it down to vel.x = 0.
		// At speed 5 that is 20 units/s fading out over about 0.33 s.
		if (target.transform.position.x < transform.position.x) oldVel = new Vector3(-speed * 4, vel.y, 0);
		else oldVel = new Vector3(speed * 4, vel.y, 0);
		yield return new WaitForSeconds(1);
		isAttacking = false;
		goingLeft = false;
		goingRight = false;
	}
	void doJump()
	{
		vel.y = jumpHeight;	
	}
}
