/*
 * Drives a hunter enemy through a CharacterController. Without a target it patrols at random; once
 * aggro it runs toward the target until within 9 units, then stops, faces it and fires a bullet
 * about every two seconds. Horizontal motion eases from oldVel to vel as goTime rises, and each
 * change of direction resets goTime to restart that blend. Aggro and attack events are broadcast
 * to sibling scripts such as hunterAnimator, while newTarget, hitByTarget, gotFrozen and the hit
 * coroutines are called from other objects.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class hunterBehavior : MonoBehaviour
{
	public float runSpeed = 6f;

	public GameObject bullet;

	public GameObject firePosition;

	public AudioClip idleSound;

	public AudioClip attackSound;

	private GameObject target;

	private CharacterController controller;

	private bool isAggro;

	/// <summary>
	/// In the patrol these flags match the move direction, but in the chase goingLeft marks moving
	/// toward +x; they only guard against issuing the same move again.
	/// </summary>
	private bool goingLeft;

	private bool goingRight;

	private bool onPatrol = true;

	private float patrolCounter;

	private bool canAttack;

	private bool isScared;

	private float gravity = 1f;

	private float goTime;

	private float groundCounter;

	private float randIdleCounter;

	private float transitionSpeed = 4f;

	private float canAtkCounter;

	private Vector3 oldVel;

	private Vector3 vel;

	private float idleCounter;

	private float origX;

	private bool isFrozen;

	private float frozenCounter;

	public virtual void Start()
	{
		// Detaches from its parent so the hunter moves on its own.
		transform.parent = null;
		randIdleCounter = Random.Range(1.5f, 6f);
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		idleCounter = Random.Range(5f, 10f);
		// The starting x scale is kept so facing is flipped by negating it.
		origX = transform.localScale.x;
	}

	public virtual void Update()
	{
		// Stays 0 without a target, so the idle-sound check below runs and the 300-unit despawn
		// check does not.
		float dToTarget = 0;
		if (!isAggro)
		{
			if (!(controller.velocity.x >= -0.25f) && transform.localScale.x != -origX)
			{
				Vector3 leftScale = transform.localScale;
				leftScale.x = -origX;
				transform.localScale = leftScale;
			}
			if (!(controller.velocity.x <= 0.25f) && transform.localScale.x != origX)
			{
				Vector3 rightScale = transform.localScale;
				rightScale.x = origX;
				transform.localScale = rightScale;
			}
		}
		if (!isFrozen)
		{
			if (target == null)
			{
				if (isAggro)
				{
					isAggro = false;
					BroadcastMessage("endAggro");
					onPatrol = true;
					BroadcastMessage("outAggro", SendMessageOptions.DontRequireReceiver);
					oldVel = controller.velocity;
					vel = new Vector3(0f, 0f, 0f);
					goTime = 0;
				}
			}
			// An invisible target drops aggro but target is kept, so aggro returns only through
			// newTarget or hitByTarget.
			if (target != null && target.tag == "invisible")
			{
				isAggro = false;
				BroadcastMessage("endAggro");
				onPatrol = true;
			}
			if (target != null)
			{
				dToTarget = Vector3.Distance(target.transform.position, transform.position);
			}
			Vector3 pos = transform.position;
			// Pins depth so the hunter stays on the z = 0.5 plane.
			pos.z = 0.5f;
			transform.position = pos;
			if (onPatrol && !isAggro)
			{
				patrolCounter -= Time.deltaTime;
				if (!(patrolCounter >= 0))
				{
					// Integer Random.Range excludes the upper bound, giving 0 to 3: left and right
					// each have a one-in-four chance and standing still one-in-two, and each
					// choice lasts 2 to 4 seconds.
					int newPatrolMove = Random.Range(0, 4);
					if (newPatrolMove == 0)
					{
						goingLeft = true;
						goingRight = false;
						oldVel = controller.velocity;
						vel = new Vector3(-3f, vel.y, 0f);
						goTime = 0;
						patrolCounter = Random.Range(2f, 4f);
					}
					if (newPatrolMove == 1)
					{
						goingLeft = false;
						goingRight = true;
						oldVel = controller.velocity;
						vel = new Vector3(3f, vel.y, 0f);
						goTime = 0;
						patrolCounter = Random.Range(2f, 4f);
					}
					if (newPatrolMove == 2 || newPatrolMove == 3)
					{
						goingLeft = false;
						goingRight = false;
						oldVel = controller.velocity;
						vel = new Vector3(0f, vel.y, 0f);
						goTime = 0;
						patrolCounter = Random.Range(2f, 4f);
					}
				}
			}
			if (isAggro)
			{
				// Chase starts only beyond 9 units; the direction guards keep it from resetting
				// goTime every frame.
				if (!(dToTarget <= 9) && !canAttack && !isScared)
				{
					if (!(target.transform.position.x <= transform.position.x) && !goingLeft)
					{
						goingLeft = true;
						goingRight = false;
						oldVel = controller.velocity;
						vel = new Vector3(runSpeed, 0f, 0f);
						goTime = 0;
					}
					if (!(target.transform.position.x >= transform.position.x) && !goingRight)
					{
						goingLeft = false;
						goingRight = true;
						oldVel = controller.velocity;
						vel = new Vector3(-runSpeed, 0f, 0f);
						goTime = 0;
					}
				}
				if (!(dToTarget >= 9) && !isScared)
				{
					// The first frame within range halts movement once; canAttack then stays set
					// until the target is beyond 9 units again.
					if (!canAttack)
					{
						canAttack = true;
						oldVel = controller.velocity;
						vel = new Vector3(0f, 0f, 0f);
						goTime = 0;
					}
					if (!(target.transform.position.x >= transform.position.x) && transform.localScale.x != -origX)
					{
						Vector3 faceLeftScale = transform.localScale;
						faceLeftScale.x = -origX;
						transform.localScale = faceLeftScale;
					}
					if (!(target.transform.position.x <= transform.position.x) && transform.localScale.x != origX)
					{
						Vector3 faceRightScale = transform.localScale;
						faceRightScale.x = origX;
						transform.localScale = faceRightScale;
					}
					if (canAttack && !isScared)
					{
						canAtkCounter += Time.deltaTime;
						// doAttack zeroes canAtkCounter at once, so a shot starts about every two
						// seconds while the target stays in range.
						if (!(canAtkCounter <= 2f))
						{
							if (attackSound)
							{
								audio.PlayOneShot(attackSound);
							}
							StartCoroutine(doAttack());
						}
					}
				}
				if (!(dToTarget <= 9) && canAttack)
				{
					canAttack = false;
					goingLeft = false;
					goingRight = false;
				}
			}
		}
		else
		{
			oldVel = new Vector3(0, vel.y, 0);
			vel = new Vector3(0f, vel.y, 0f);
			frozenCounter -= Time.deltaTime;
			if (!(frozenCounter > 0))
			{
				isFrozen = false;
				goingLeft = false;
				goingRight = false;
			}
		}
		// Airborne, vel.y drops by gravity each frame, not scaled by time; grounded, a small
		// downward value keeps pressing the controller into the floor.
		if (!controller.isGrounded)
		{
			vel.y -= gravity;
		}
		else
		{
			vel.y = -1f;
		}
		// goTime rises 4 per second and Vector3.Lerp clamps it at 1, so a new velocity fully
		// replaces the old one after 0.25 s; at 0.125 s the move is halfway between them.
		goTime += Time.deltaTime * transitionSpeed;
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));
		if (!(dToTarget >= 18))
		{
			// The 1 set here is replaced by doIdleSound's random 5 to 10 second delay.
			idleCounter -= Time.deltaTime;
			if (!(idleCounter >= 0))
			{
				idleCounter = 1;
				doIdleSound();
			}
		}
		if (!(dToTarget <= 300))
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public virtual void gotFrozen(float amount)
	{
		isFrozen = true;
		frozenCounter = amount;
	}

	/// <summary>
	/// Broadcasts groundAttack to start the animator's attack, then after 0.5 s, if the target
	/// still exists, fires a bullet from firePosition at 40 units per second along x toward the
	/// target's side.
	/// </summary>
	public virtual IEnumerator doAttack()
	{
		canAtkCounter = 0;
		BroadcastMessage("groundAttack", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		if (target)
		{
			GameObject newBullet = (GameObject)UnityEngine.Object.Instantiate(bullet, firePosition.transform.position, Quaternion.Euler(0, 0, 0));
			float xVel;
			if (!(target.transform.position.x <= transform.position.x))
			{
				xVel = 40f;
			}
			else
			{
				xVel = -40f;
			}
			newBullet.transform.rigidbody.velocity = new Vector3(xVel, 0f, 0f);
		}
	}

	public virtual void doIdleSound()
	{
		idleCounter = Random.Range(5f, 10f);
		if (idleSound)
		{
			audio.PlayOneShot(idleSound);
		}
	}

	/// <summary>
	/// Takes a target only when not already aggro and turns off collisions between the two;
	/// objectDamage sends this with the damaging object itself.
	/// </summary>
	public virtual void newTarget(GameObject other)
	{
		if (!isAggro)
		{
			target = other;
			Physics.IgnoreCollision(other.collider, base.collider);
			BroadcastMessage("startAggro", other);
			isAggro = true;
			onPatrol = false;
			BroadcastMessage("inAggro", SendMessageOptions.DontRequireReceiver);
			goingLeft = false;
			goingRight = false;
		}
	}

	/// <summary>
	/// Unlike newTarget, this always switches to the new target and does not broadcast inAggro.
	/// </summary>
	public virtual void hitByTarget(GameObject other)
	{
		target = other;
		if (other.collider.enabled == true && base.collider.enabled == true)
		{
			Physics.IgnoreCollision(other.collider, base.collider);
		}
		isAggro = true;
		BroadcastMessage("startAggro", other);
		onPatrol = false;
		goingLeft = false;
		goingRight = false;
	}

	/// <summary>
	/// Knockback toward -x: speed is two thirds of runSpeed but at least 6, so the default 6 gives
	/// 4, raised to 6. A goTime of 1 applies it at once with an upward 6; after 0.25 s the hunter
	/// eases to a horizontal stop.
	/// </summary>
	public virtual IEnumerator hitFromLeft()
	{
		oldVel = new Vector3(0f, 0f, 0f);
		float hitSpeed = runSpeed / 3 * 2;
		if (!(hitSpeed >= 6))
		{
			hitSpeed = 6;
		}
		vel = new Vector3(-hitSpeed, 6f, 0f);
		goTime = 1f;
		yield return new WaitForSeconds(0.25f);
		oldVel = controller.velocity;
		vel = new Vector3(0f, vel.y, 0f);
		goTime = 0;
		goingLeft = false;
		goingRight = false;
	}

	/// <summary>
	/// Mirror of hitFromLeft, pushing toward +x.
	/// </summary>
	public virtual IEnumerator hitFromRight()
	{
		oldVel = new Vector3(0f, 0f, 0f);
		float hitSpeed = runSpeed / 3 * 2;
		if (!(hitSpeed >= 6))
		{
			hitSpeed = 6;
		}
		vel = new Vector3(hitSpeed, 6f, 0f);
		goTime = 1f;
		yield return new WaitForSeconds(0.25f);
		oldVel = controller.velocity;
		vel = new Vector3(0f, vel.y, 0f);
		goTime = 0;
		goingLeft = false;
		goingRight = false;
	}

	public virtual void Main()
	{
	}
}
