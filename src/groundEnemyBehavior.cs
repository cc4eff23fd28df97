/*
 * Moves a ground enemy that patrols at random, chases and lunges at an aggro target, follows a
 * friendly target, copies a rider's facing, and jumps at ledges and obstacles. Horizontal motion
 * eases from oldVel.x to vel.x by Mathf.Lerp with goTime, which grows one per second, so each
 * direction change sets both vectors and resets goTime to 0, while goTime 1 applies the new speed
 * at once. The public methods are message handlers that switch flags and velocities; Update reads
 * them with riding first, then scared, then frozen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public	class groundEnemyBehavior : MonoBehaviour
{
	public float jumpHeight = 14;
	public float attackJumpHeight = 4;
	public float runSpeed = 11;
	public float attackSpeed = 14;
	public float walkSpeed = 3;
	public float attackDist = 1.5f;
	
	public bool groundAttack = true;
	public bool canAggro = true;
	public bool canJump = true;
	
	public bool isFriendly;
	public bool canAtkEnemies;
	public bool canEat;
	public bool friendlyFollow;
	public bool canTame = true;
	
	private bool onPatrol = true;
	
	public GameObject biteObject;
	public GameObject tameParticle;
	
	public AudioClip idleSound;
	public AudioClip attackSound;
	
	private CharacterController controller;
	private GameObject target;
	private bool isAggro;
	private bool goingLeft;
	private bool goingRight;
	private bool isClose;
	private bool isFrozen;
	
	private float transSpeed = 2;
	private float origTransSpeed;
	private float goTime;
	
	private float patrolCounter = 0.5f;
	private float attackTimer;
	private float attackCounter;
	private float idleCounter;
	
	private float frozenCounter;
	
	private float scaredCounter;
	
	private int idleCount;
	
	private Vector3 oldVel;
	private Vector3 vel;
	
	private Vector3 origPos;
	
	private float origX;
	
	private bool isScared;
	private bool isTamed;
	
	private bool isRiding;
	private GameObject ridingObject;
	private bool rideDir;
	
	private float jumpCooldown;
	
	private RaycastHit rayRight;
	private RaycastHit rayLeft;
	private RaycastHit hit;
	
	private bool followTarget;
	
	private float raycastCounter;
	
	private RaycastHit rayDown;
	private float groundCounter;
	
	public	void Start()
	{
		// Detached so a parent's movement no longer carries the enemy.
		transform.parent = null;

		controller = (CharacterController)GetComponent("CharacterController");
	
		// Per-instance variation: runSpeed 11 becomes 8.25–13.75, and attackDist 1.5 becomes
		// 1.125–1.875.
		runSpeed *= Random.Range(0.75f,1.25f);
		origTransSpeed = Random.Range(1.5f,2.5f);
		attackDist *= Random.Range(0.75f,1.25f);
	
		transSpeed = origTransSpeed*2;
		
		origPos = transform.position;
	
		// origX is the facing-right scale; its negative faces left.
		origX = transform.localScale.x;
	
		if(isFriendly)
		{
			transform.tag = "Friendly";
			
			if(biteObject != null)
				biteObject.SetActive(false);
		}
		
		// The first idle sound comes 3–10 s after spawn, counted only while targetDist is under
		// 16.
		idleCounter = Random.Range(3.0f,10.0f);
	}
	
	public	void Update()
	{
		// Stays 0 unless a target exists and the enemy is not riding, scared or frozen; the
		// idle-sound and despawn checks below see that 0.
		float targetDist = 0;
	
		// Aggro is dropped when the target is destroyed or has turned invisible; following only
		// when it is destroyed.
		if(target == null)
		if(isAggro)
		{
			isAggro = false;
			BroadcastMessage("endAggro");
			onPatrol = true;
		}
		
		if(target == null)
		if(followTarget)
		{
			followTarget = false;
			onPatrol = true;
		}
		
		if(target != null)
		if(target.tag == "invisible")
		if(isAggro)
		{
			isAggro = false;
			BroadcastMessage("endAggro");
			onPatrol = true;
		}

		// Facing follows movement past a 0.5 dead zone so small drifts don't flip the scale.
		if(controller.velocity.x < -0.5f)
		if(transform.localScale.x != -origX)
			transform.localScale = new Vector3(-origX, transform.localScale.y, transform.localScale.z);
		
		if(controller.velocity.x > 0.5f)
		if(transform.localScale.x != origX)
			transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
	
	
		if(!isRiding)
		if(!isScared)
		if(!isFrozen)
		{
			if(target != null)
				targetDist = Vector3.Distance(target.transform.position, transform.position);
		
			// Pins z to 0.5 so movement stays in one plane.
			transform.position = new Vector3(transform.position.x, transform.position.y, 0.5f);
		
			if(onPatrol)
			{
				patrolCounter -= Time.deltaTime;
			
				if(patrolCounter < 0)
				{
					// Integer Random.Range excludes the max, so randChoice is 0–4: 0 walks left, 1
					// walks right at 4 units/s, and 2–4 (three chances in five) stop.
					int randChoice = Random.Range(0, 5);
				
					patrolCounter = Random.Range(1.0f,3.0f);
				
					if(randChoice == 0)
					{
						idleCount = 0;
					
						goingLeft = true;
						goingRight = false;
						oldVel = controller.velocity;
						vel = new Vector3(-4, vel.y, 0);
						goTime = 0;
					}
				
					if(randChoice == 1)
					{
						idleCount = 0;
					
						goingLeft = false;
						goingRight = true;
						oldVel = controller.velocity;
						vel = new Vector3(4, vel.y, 0);
						goTime = 0;
					}
				
					if(randChoice >= 2)
					{
						// idleCount counts consecutive stops; the second in a row broadcasts
						// doIdle and rests 4 s. Later stops pass 2 without repeating it until a
						// walk resets the count.
						idleCount++;
					
						patrolCounter = Random.Range(1.5f, 4.0f);
					
						oldVel = controller.velocity;
						vel =  new Vector3(0, vel.y, 0);
						goTime = 0;
						
						if(idleCount == 2)
						{
							BroadcastMessage ("doIdle", SendMessageOptions.DontRequireReceiver);
							patrolCounter = 4.0f;
						}
					}
				}
			}
			
			// A target farther than 16 units drops aggro and returns to patrol.
			if(isAggro)
			if(targetDist > 16)
			{
				onPatrol = true;
				isAggro = false;
				BroadcastMessage("endAggro");
				transSpeed = origTransSpeed*2;
			}
						
			if(isAggro)
			if(!isTamed)
			{
				// While stopped, velocity gives no facing, so the enemy turns toward the target
				// instead.
				if(controller.velocity.x == 0)
				{
					if(target.transform.position.x > transform.position.x)
					if(transform.localScale.x != origX)
						transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
		
					if(target.transform.position.x < transform.position.x)
					if(transform.localScale.x != -origX)
						transform.localScale = new Vector3(-origX, transform.localScale.y, transform.localScale.z);
				}
						
				// attackTimer runs from the last attack. An attack needs more than 2 s
				// since the last one.
				attackTimer += Time.deltaTime;
				
				// goingLeft and goingRight guard these so the ease toward runSpeed restarts only
				// on an actual direction change, not every frame.
				if(target.transform.position.x < transform.position.x)
				if(goingLeft == false)
				if(isClose == false)
				{
					goingLeft = true;
					goingRight = false;
					oldVel = controller.velocity;
					vel = new Vector3(-runSpeed, vel.y, 0);
					goTime = 0;
				}
			
				if(target.transform.position.x > transform.position.x)
				if(goingRight == false)
				if(isClose == false)
				{
					goingLeft = false;
					goingRight = true;
					oldVel = controller.velocity;
					vel = new Vector3(runSpeed, vel.y, 0);
					goTime = 0;
				}
				
				// Example: with attackDist 1.5, a grounded enemy 1.2 units away attacks once more
				// than 2 s have passed since the last attack.
				if(controller.isGrounded)
				if(targetDist < attackDist)
				if(attackTimer > 2)
				if(groundAttack)
				{
					attackTimer = 0;
					doGroundAttack();
				
					if(attackSound != null)
					if(targetDist < 18)
						audio.PlayOneShot(attackSound);
					
					// The lunge starts at attackSpeed and eases back to runSpeed over one second
					// because goTime is reset.
					if(goingLeft)
					{
						oldVel = new Vector3(-attackSpeed, attackJumpHeight, 0);
						vel = new Vector3(-runSpeed, vel.y, 0);
						goTime = 0;
					}
				
					if(goingRight)
					{
						oldVel = new Vector3(attackSpeed, attackJumpHeight, 0);
						vel = new Vector3(runSpeed, vel.y, 0);
						goTime = 0;
					}
				}
			}
		
			// Following uses the same chase steering but never attacks.
			if(followTarget)
			{
			
				if(controller.velocity.x == 0)
				{
					if(target.transform.position.x > transform.position.x)
					if(transform.localScale.x != origX)
						transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
		
					if(target.transform.position.x < transform.position.x)
					if(transform.localScale.x != -origX)
						transform.localScale = new Vector3(-origX, transform.localScale.y, transform.localScale.z);
				}
			
				attackTimer += Time.deltaTime;
				
				if(target.transform.position.x < transform.position.x)
				if(goingLeft == false)
				if(isClose == false)
				{
					goingLeft = true;
					goingRight = false;
					oldVel = controller.velocity;
					vel = new Vector3(-runSpeed, vel.y, 0);
					goTime = 0;
				}
			
				if(target.transform.position.x > transform.position.x)
				if(goingRight == false)
				if(isClose == false)
				{
					goingLeft = false;
					goingRight = true;
					oldVel = controller.velocity;
					vel = new Vector3(runSpeed, vel.y, 0);
					goTime = 0;
				}
			
				// Stops within 5 units and resumes only past 6, so the 1-unit band keeps it from
				// toggling each frame at the boundary. Clearing goingLeft and goingRight on
				// stopping lets the chase code issue a fresh direction once isClose is false
				// again.
				if(targetDist > 6)
				if(isClose == true)
				{
					attackTimer = 0;
					isClose = false;
					goTime = 0;
					oldVel = new Vector3(0, vel.y, 0);
				}
			
				if(targetDist < 5)
				if(isClose == false)
				{
					attackTimer = 0;
					isClose = true;
					oldVel = controller.velocity;
					vel = new Vector3(0, vel.y, 0);
					goTime = 0;
					goingLeft = false;
					goingRight = false;
				}
			}
	
		}
		else
		{
			// Both ends of the horizontal blend are zeroed, so a frozen enemy stands still while
			// gravity below still applies.
			frozenCounter -= Time.deltaTime;
			
			oldVel.x = 0;
			vel.x = 0;
			
			if(frozenCounter < 0)
			{
				// Clearing the direction flags lets chase steering set a new run velocity on the
				// next frame.
				isFrozen = false;
				goingLeft = false;
				goingRight = false;
			}
		}
		else
		{
			// Scared lasts 5 s, then scaredEnd re-aggros on the same target.
			scaredCounter += Time.deltaTime;
			
			if(scaredCounter > 5)
				scaredEnd();
		}
	
		if(isRiding)
		{
			// Tracks the rider's facing by the sign of its x scale and runs at 1.5 times runSpeed
			// that way; rideDir true means running right, and only a change restarts the ease.
			if(ridingObject.transform.localScale.x > 0)
			if(rideDir != true)
			{
				rideDir = true;
				oldVel = controller.velocity;
				vel = new Vector3(runSpeed*1.5f, vel.y, 0);
				goTime = 0;
			}
			
			if(ridingObject.transform.localScale.x < 0)
			if(rideDir != false)
			{
				rideDir = false;
				oldVel = controller.velocity;
				vel = new Vector3(-runSpeed*1.5f, vel.y, 0);
				goTime = 0;
			}
		}
		
		if(controller.isGrounded == false)
		{
			// Gravity of 50 units/s² while airborne; groundCounter measures time since leaving the
			// ground.
			vel.y -= 50*Time.deltaTime;
			
			groundCounter += Time.deltaTime;
		}
		else
		{
			groundCounter = 0;
				
			// On the ground, downward speed built up in the air is capped at 1.5 units/s; upward
			// jump speed is untouched.
			if(vel.y < -1.5f)
				vel.y = -1.5f;
		}
	
		goTime += Time.deltaTime;
	
		// Only x is blended between oldVel and vel: with oldVel.x 0, vel.x 11 and goTime 0.5 the
		// step is 5.5*deltaTime. Vertical motion comes from vel.y alone.
		controller.Move(new Vector3(Mathf.Lerp(oldVel.x*Time.deltaTime, vel.x*Time.deltaTime, goTime), vel.y*Time.deltaTime, 0));
	
		// With no target targetDist is 0, so the idle-sound countdown still runs; the 1 set here
		// is overwritten by doIdleSound with 3–10 s.
		if(targetDist < 16)
		{
			idleCounter -= Time.deltaTime;
		
			if(idleCounter < 0)
			{
				idleCounter = 1;
			
				if(targetDist < 18)
					doIdleSound();
			}
		}
	
		raycastCounter += Time.deltaTime;
		
		jumpCooldown -= Time.deltaTime;
		
		if(Physics.Raycast(transform.position, -transform.up,  out rayDown))
		{
		
			// Within 0.15 s of leaving the ground (groundCounter is 0 while grounded), ground more
			// than 5 units below triggers a jump, so the enemy leaps off ledges instead of
			// dropping.
			if(canJump)
			if(groundCounter < 0.15f)
			if(rayDown.distance > 5)
				vel.y = jumpHeight;
		
			// Enemies that can't clear spikes (no jump, or jumpHeight under 10) are pushed back
			// against their heading with oldVel.x ±2, easing to a stop.
			if(rayDown.transform.tag == "spikes")
			if((canJump == false) || (jumpHeight < 10))
			{
				if(goingRight)
				{
					oldVel = new Vector3(-2, 5, 0);
					vel = new Vector3(0, vel.y, 0);
					goTime = 0;
				}
			
				if(goingLeft)
				{
					oldVel = new Vector3(2, 5, 0);
					vel = new Vector3(0, vel.y, 0);
					goTime = 0;
				}
			}
		}
	
		// Side rays run only about every 0.15 s, and only while chasing or following.
		if(raycastCounter > 0.15f)
		{
			raycastCounter = 0;
	
			if(isAggro || followTarget)
			{
				if(goingRight)
				if(Physics.Raycast(transform.position, transform.right, out rayRight))
				{
					// A solid obstacle within 6 units that has slowed the enemy to 60% of runSpeed
					// triggers a jump. jumpCooldown then blocks another jump for 1.5 s.
					if(rayRight.distance < 6)
					if((controller.velocity.x <= runSpeed*0.6f))
					if((rayRight.transform.tag != "Player") && (rayRight.transform.tag != "invisible") && (rayRight.transform.tag != "Food") && (rayRight.transform.tag != "ignorejump") && (rayRight.collider.isTrigger == false))
					if(controller.isGrounded)
					if(jumpCooldown <= 0)
					{
						vel.y = jumpHeight;
						jumpCooldown = 1.5f;
					}
					
					// Anything solid within 1.5 units also triggers a jump while the target is
					// still more than 5 away, whatever the speed.
					if(rayRight.distance < 1.5f)
					if(targetDist > 5)
					if((rayRight.transform.tag != "Player") && (rayRight.transform.tag != "invisible") && (rayRight.transform.tag != "Food") && (rayRight.transform.tag != "ignorejump") && (rayRight.collider.isTrigger == false))
					if(controller.isGrounded)
					if(jumpCooldown <= 0)
					{
						vel.y = jumpHeight;
						jumpCooldown = 1.5f;
					}
					
					// Within 7 units of a fire object the enemy stops at once: goTime 1 skips the
					// ease straight to vel.x 0.
					if(rayRight.distance < 7)
					if(rayRight.transform.name == "forestfireSingle(Clone)")
					if(goingRight == true)
					{
						oldVel = controller.velocity;
						vel = new Vector3(0, vel.y, 0);
						goTime = 1;
					}
				}
				
				if(goingLeft)
				if(Physics.Raycast(transform.position, -transform.right, out rayLeft))
				{
					if(rayLeft.distance < 6)
					if((controller.velocity.x >= -runSpeed*0.6f))
					if((rayLeft.transform.tag != "Player") && (rayLeft.transform.tag != "invisible") && (rayLeft.transform.tag != "Food") && (rayLeft.transform.tag != "ignorejump") && (rayLeft.collider.isTrigger == false))
					if(controller.isGrounded)
					if(jumpCooldown <= 0)
					{
						vel.y = jumpHeight;
						jumpCooldown = 1.5f;
					}
					
					if(rayLeft.distance < 1.5f)
					if(targetDist > 5)
					if((rayLeft.transform.tag != "Player") && (rayLeft.transform.tag != "invisible") && (rayLeft.transform.tag != "Food") && (rayLeft.transform.tag != "ignorejump") && (rayLeft.collider.isTrigger == false))
					if(controller.isGrounded)
					if(jumpCooldown <= 0)
					{
						vel.y = jumpHeight;
						jumpCooldown = 1.5f;
					}
					
					if(rayLeft.distance < 7)
					if(rayLeft.transform.name == "forestfireSingle(Clone)")
					if(goingLeft == true)
					{
						oldVel = controller.velocity;
						vel = new Vector3(0, vel.y, 0);
						goTime = 1;
					}
				}
			}
		
			// An enemy with no ground anywhere below it is destroyed.
			if(!Physics.Raycast(transform.position, -transform.up, out hit))
				Destroy(gameObject);
		}

		// Also despawns when a tracked target is more than 300 units away.
		if(targetDist > 300)
			Destroy(gameObject);
	}
	
	public	void doGroundAttack()
	{
		// Friendly enemies don't broadcast the attack.
		if(isFriendly == false)
			BroadcastMessage ("groundAttack", SendMessageOptions.DontRequireReceiver);
	}
	
	public	void OnTriggerEnter(Collider other)
	{
		// Touching Food with canEat tells the food it was stolen and heals by 1 through an
		// addHealth broadcast.
		if(other.tag == "Food")
		if(canEat)
		{
			other.BroadcastMessage("stoleFood", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage ("addHealth", 1 , SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public	void doIdleSound()
	{
		if(idleSound != null)
			audio.PlayOneShot(idleSound);
	
		idleCounter = Random.Range(3.0f,10.0f);
	}
	
	public	void gotFrozen(float amount)
	{
		isFrozen = true;
		frozenCounter = amount;
	}
	
	/// <summary>
	/// Needs a non-null target. The enemy runs away from the target's side; with equal x no
	/// direction is set.
	/// </summary>
	public	void scaredAway()
	{
		scaredCounter = 0;
		isScared = true;
		isAggro = false;
	
		if(target.transform.position.x > transform.position.x)
		{
			goingLeft = true;
			goingRight = false;
			oldVel = controller.velocity;
			vel = new Vector3(-runSpeed, vel.y, 0);
			goTime = 0;
		}
			
		if(target.transform.position.x < transform.position.x)
		{
			goingLeft = false;
			goingRight = true;
			oldVel = controller.velocity;
			vel = new Vector3(runSpeed, vel.y, 0);
			goTime = 0;
		}
	}
	
	public	void scaredEnd()
	{
		isScared = false;
		// If the target was destroyed meanwhile, Update's null check drops this aggro on the next
		// frame.
		BroadcastMessage("startAggro", target);
		isAggro = true;
	}
	
	public	void gotTamed()
	{
		// Taming turns off aggro for good (canAggro false) and retags the enemy Friendly;
		// tameParticle must be assigned when canTame is set.
		if(canTame)
		{
			isTamed = true;
			isAggro = false;
			canAggro = false;
			onPatrol = true;
			
			tameParticle.SetActive(true);
		
			if(biteObject != null)
				biteObject.SetActive(false);
			
			transform.tag = "Friendly";
		
			oldVel = controller.velocity;
			vel = new Vector3(0, vel.y, 0);
			goTime = 0;
		}
	}
	
	public	void gotRide(GameObject other)
	{
		isRiding = true;
		
		ridingObject = other;
		
		// rideDir starts opposite to the rider's facing so the first Update sees a change and sets
		// the ride velocity.
		if(ridingObject.transform.localScale.x > 0)
			rideDir = false;
		else
			rideDir = true;
	}
						
	public	void lostRide()
	{
		isRiding = false;
		ridingObject = null;
	}
	
	public	void newTarget(GameObject other)
	{
		if(isAggro == false)
		if(canAggro)
		if((friendlyFollow) && (other.tag != "Player") && (other.tag != "invisible") || (friendlyFollow == false))
		{
			target = other;
									
			followTarget = false;
						
			// Collisions with the target are ignored, except when the target's collider is this
			// enemy's own.
			if(other.collider != this.collider)
				Physics.IgnoreCollision(other.collider, this.collider);
						
			isAggro = true;
			
			BroadcastMessage("startAggro", other);
						
			onPatrol = false;
			transSpeed = origTransSpeed*3;
					
			goingLeft = false;
			goingRight = false;
		}
		
		// Followers follow Player or invisible targets instead; if the block above just set
		// isAggro, this is skipped.
		if(friendlyFollow)
		if(isAggro == false)
		if((other.tag == "Player") || (other.tag == "invisible"))
		{
			followTarget = true;
			
			target = other;
						
			if(other.collider != this.collider)
				Physics.IgnoreCollision(other.collider, this.collider);

			onPatrol = false;
			transSpeed = origTransSpeed*3;
					
			goingLeft = false;
			goingRight = false;
		}
	}
	
	public	void hitByTarget(GameObject other)
	{
		// Unlike newTarget, a hit doesn't check isAggro or canAggro, so it retargets mid-aggro and
		// even when tamed; the aggro chase itself still skips tamed enemies.
		if((friendlyFollow) && (other.tag != "Player") && (other.tag != "invisible") || (friendlyFollow == false))
		{
			target = other;
									
			// Here the collision is ignored only while both colliders are enabled.
			if((other.collider.enabled == true) && (this.collider.enabled == true))
				Physics.IgnoreCollision(other.collider, this.collider);
						
			isAggro = true;
			BroadcastMessage("startAggro", other);
						
			onPatrol = false;
			transSpeed = origTransSpeed*3;
					
			goingLeft = false;
			goingRight = false;
		}
	}
	
	public	IEnumerator hitFromLeft()
	{
		oldVel = new Vector3(0, 0, 0);
	
		// Knockback speed is two thirds of runSpeed but at least 6: runSpeed 11 gives 7.33, and
		// runSpeed 8.25 gives 5.5, raised to 6.
		float hitSpeed = 2*runSpeed/3;
		if(hitSpeed < 6)
			hitSpeed = 6;
				
		vel = new Vector3(-hitSpeed, 6, 0);
		// goTime 1 applies the leftward knockback at once with an upward speed of 6; after 0.25 s
		// the enemy eases to a stop and drops its heading so steering chooses it again.
		goTime = 1;
						
		yield return new WaitForSeconds(0.25f);
			
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
		goingLeft = false;
		goingRight = false;	
	}
	
	public	IEnumerator hitFromRight()
	{
		oldVel = new Vector3(0, 0, 0);
	
		float hitSpeed = 2*runSpeed/3;
		if(hitSpeed < 6)
			hitSpeed = 6;
				
		vel = new Vector3(hitSpeed, 6, 0);
		// Same knockback pushed to the right.
		goTime = 1;
						
		yield return new WaitForSeconds(0.25f);
			
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
		goingLeft = false;
		goingRight = false;	
	}
}
