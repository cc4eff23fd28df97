/*
 * Moves a 2D enemy with a CharacterController. Each frame it removes itself when no collider lies
 * below, turns to face its motion, patrols at random, chases a target and fires projectiles at it,
 * flees while scared, and applies gravity or floating adjustments. All movement goes through the
 * shared oldVel/vel pair, blended by goTime, so every state change stores the current velocity in
 * oldVel, sets a new vel and resets goTime to 0. Other objects drive it by message (newTarget,
 * hitByTarget, scaredAway, scaredEnd, gotTamed), and it broadcasts doIdle, doAttackAnim,
 * startAggro and endAggro to its children.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class projectileEnemyBehavior : MonoBehaviour {
	
	/// <summary>
	/// When false, Start sets canAttack to true, and newTarget and hitByTarget never set isAggro,
	/// so the enemy never chases.
	/// </summary>
	public bool aggroToPlayer = true;
	public bool floatingEnemy;
	public float runSpeed = 5;
	public bool canShootProjectile = true;
	public GameObject projectile;
	public float projectileDelay;
	public float shootWithinDistance = 10;
	/// <summary>
	/// Seconds that canAtkCounter must accumulate between shots in Update.
	/// </summary>
	public float fireRate = 2;
	public GameObject projectilePosition;
	/// <summary>
	/// Written onto the spawned projectile's rigidbody in doAttack after projectileDelay; the sign
	/// of x follows goingLeft/goingRight.
	/// </summary>
	public float xVelocity = 10;
	public float yVelocity = 2;
	
	public AudioClip idleSound;
	public AudioClip attackSound;
	
	public bool isGhost;
	
	public bool canTame;
	public GameObject tameParticle;
	/// <summary>
	/// Set only by gotTamed; it blocks chasing, shooting, instantAttack and retargeting through
	/// newTarget.
	/// </summary>
	bool isTamed;
	
	GameObject target;
	CharacterController controller;
	
	bool isAggro;
	
	bool goingLeft;
	bool goingRight;
	
	bool canAttack;
	
	bool isScared;
	
	/// <summary>
	/// Subtracted from vel.y once per frame while airborne, not scaled by deltaTime.
	/// </summary>
	float gravity = 1;
	
	/// <summary>
	/// Lerp factor from oldVel to vel; it grows by transitionSpeed per second, so with 4 a blend
	/// finishes in 0.25 s.
	/// </summary>
	float goTime;
	
	float groundCounter;
	float randIdleCounter;
	
	float transitionSpeed = 4;
	float canAtkCounter;
	
	Vector3 oldVel;
	Vector3 vel;
	float idleCount;
	float idleCounter;
	float origScale;
	bool onPatrol = true;
	/// <summary>
	/// Starts at 0, so the first Update picks a patrol move at once.
	/// </summary>
	float patrolCounter;
	
	RaycastHit rayRight;
	RaycastHit rayLeft;
	RaycastHit hit;
	
	
	void Start(){
		origScale = transform.localScale.x;
		randIdleCounter = Random.Range (1.5f,6);
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		idleCounter = Random.Range(5f,10f);
		if (aggroToPlayer == false)
			canAttack = true;
	}
	
	void Update () {			
		// Casts a ray straight down with no length limit; if it hits nothing, the enemy destroys
		// itself.
		if (Physics.Raycast(transform.position,-transform.up, out hit)){}else{
			Destroy(gameObject);
		}
		
		// Flips the sprite by negating the x scale toward the velocity; zero x velocity keeps the
		// current facing.
		if (controller.velocity.x < 0){
			if (transform.localScale.x != -origScale){
				transform.localScale = new Vector3(-origScale,transform.localScale.y,transform.localScale.z);
			}
		}
		if (controller.velocity.x > 0){
			if (transform.localScale.x != origScale){
				transform.localScale = new Vector3(origScale,transform.localScale.y,transform.localScale.z);
			}
		}
		
		
		if (onPatrol == true){
			patrolCounter -= Time.deltaTime;
			if (patrolCounter < 0){
				// The int overload excludes the upper bound, so the result is 0..4: 1 in 5 walks
				// left at 4, 1 in 5 walks right, and 3 in 5 stand still for 1.5–4 s.
				int randNum = Random.Range (0, 5);
				patrolCounter = Random.Range(1f,3f);
				if (randNum == 0){
					idleCount = 0;
					goingLeft = true;
					goingRight = false;
					oldVel = controller.velocity;
					vel = new Vector3(-4,vel.y,0);
					goTime = 0;
				}
				if (randNum == 1){
					idleCount = 0;
					goingLeft = false;
					goingRight = true;
					oldVel = controller.velocity;
					vel = new Vector3(4,vel.y,0);
					goTime = 0;
				}
				if (randNum >= 2){
					idleCount += 1;
					patrolCounter = Random.Range(1.5f,4);
					oldVel = controller.velocity;
					vel = new Vector3(0,vel.y,0);
					goTime = 0;
					// On the second idle pick, children get doIdle and the pause is fixed at 4 s;
					// idleCount resets only when a walk is chosen.
					if (idleCount == 2){
						BroadcastMessage ("doIdle", SendMessageOptions.DontRequireReceiver);
						patrolCounter = 4;
					}
				}
			}
		}
		
		
		// Stays 0 without a target, so the range checks below treat a missing target as close.
		float distance = 0;
		if (target != null){
			distance = Vector3.Distance(target.transform.position, transform.position);
		}
		
		// Pins z to 0.5, keeping the enemy on the play plane.
		transform.position = new Vector3(transform.position.x,transform.position.y,0.5f);
				
		if (isAggro == true){
			// Beyond 22 units aggro drops, patrol resumes and endAggro lets children reset.
			if (distance > 22){
				isAggro = false;
				onPatrol = true;
				oldVel = controller.velocity;
				BroadcastMessage ("endAggro");
				vel = new Vector3(0,vel.y,0);
				goTime = 0;
				goingLeft = false;
				goingRight = false;
			}
		}
		
		// Runs away from the target: a target to the right gives negative x velocity. The flag
		// guards keep vel from being set again, which would restart the blend every frame.
		if (isScared == true){
			if (target.transform.position.x > transform.position.x){
				if (goingLeft == false){
					goingLeft = true;
					goingRight = false;
					oldVel = controller.velocity;
					vel = new Vector3(-runSpeed,vel.y,0);
					goTime = 0;
				}
			}	
			if (target.transform.position.x < transform.position.x){
				if (goingRight == false){
					goingLeft = false;
					goingRight = true;
					oldVel = controller.velocity;
					vel = new Vector3(runSpeed,vel.y,0);
					goTime = 0;
				}
			}
		}
		
		
		if (isAggro == true && isTamed == false){
			if (distance > 7){
				// Chases only when farther than 7 units and not yet in attack mode. Here goingLeft
				// pairs with +runSpeed, the reverse of fleeing, and doAttack reads the flags with
				// this chase pairing.
				if (canAttack == false && isScared == false){
					if (target.transform.position.x > transform.position.x){
						if (goingLeft == false){
							goingLeft = true;
							goingRight = false;
							oldVel = controller.velocity;
							vel = new Vector3(runSpeed,vel.y,0);
							goTime = 0;
						}
					}	
					if (target.transform.position.x < transform.position.x){
						if (goingRight == false){
							goingLeft = false;
							goingRight = true;
							oldVel = controller.velocity;
							vel = new Vector3(-runSpeed,vel.y,0);
							goTime = 0;
						}
					}
				}
			}
		}
		
		if (isAggro == true && isTamed == false){
				if (distance < shootWithinDistance){
					if (isScared == false){
					// The first frame in range switches to attack mode and blends to a full stop,
					// vertical velocity included.
					if (canAttack == false){
						canAttack = true;
						oldVel = controller.velocity;
						vel = new Vector3(0,0,0);
						goTime = 0;
					}



					if (canShootProjectile == true){

						
						if (target != null){
							// While shooting, faces the target directly, overriding the
							// velocity-based facing above.
							if (target.transform.position.x < transform.position.x){
								if (transform.localScale.x != -origScale){
									transform.localScale = new Vector3(-origScale,transform.localScale.y,transform.localScale.z);
								}
							}
							if (target.transform.position.x > transform.position.x){
								if (transform.localScale.x != origScale){
									transform.localScale = new Vector3(origScale,transform.localScale.y,transform.localScale.z);
								}
							}
						}

						if (canAttack == true && isScared == false){
							
							canAtkCounter += Time.deltaTime;
							// Example: with fireRate 2 a shot fires after 2 s; doAttack zeroes
							// canAtkCounter before its first yield, so each crossing starts one
							// coroutine.
							if (canAtkCounter > fireRate){

								if (attackSound != null && distance < 18){
									audio.PlayOneShot(attackSound);
								}

								
								StartCoroutine(doAttack());
							}											
						}
					}else{
						canAttack = false;
					}
					}
				}
			// Adds one unit of hysteresis past shootWithinDistance. Presetting the counter to
			// fireRate-0.25 makes the first shot come 0.25 s after the target comes back in range.
			if (distance > shootWithinDistance+1){
				canAttack = false;
				canAtkCounter = fireRate-0.25f;
						goingLeft = false;
						goingRight = false;
			}
		}
		
		
		if (isAggro == false){
			randIdleCounter -= Time.deltaTime;
			if (randIdleCounter > 0){
				
			}else{
				BroadcastMessage ("doIdle", SendMessageOptions.DontRequireReceiver);
				randIdleCounter = Random.Range(1.5f,6);
			}
		}
		
		
		// While grounded, vel.y is held at -1 so the controller keeps pressing into the ground and
		// isGrounded stays true.
		if (floatingEnemy == false){
			if (!controller.isGrounded){
				vel.y -= gravity;
			}else{
				vel.y = -1;
			}
		}
		
		
		// Both ends are scaled by deltaTime; Vector3.Lerp clamps goTime above 1, so once the blend
		// is done each move is vel * deltaTime.
		goTime += Time.deltaTime * transitionSpeed;		
			controller.Move(Vector3.Lerp(oldVel * Time.deltaTime,vel * Time.deltaTime, goTime));
		
		
		// Floating enemies cast a ray ahead from below their centre. goingLeft casts along +right,
		// matching the chase pairing. A hit within 5 units makes the enemy rise at 2 while aggro,
		// unless the hit is tagged Player or invisible; otherwise it sinks at 2.
		if (floatingEnemy == true){
			if (goingLeft == true){
				if (Physics.Raycast(transform.position-new Vector3(0,transform.localScale.y/2.2f,0),transform.right,out rayRight)){
					
					if (rayRight.distance < 5){
						if (isAggro == true && rayRight.transform.tag != "Player" && rayRight.transform.tag != "invisible"){
							vel.y = 2;
						}else{
							vel.y = -2;
						}
					}
				
				}
			}
			if (goingRight == true){
				if (Physics.Raycast(transform.position-new Vector3(0,transform.localScale.y/2.2f,0),-transform.right,out rayLeft)){
					
					if (rayLeft.distance < 5){
						if (isAggro == true && rayLeft.transform.tag != "Player" && rayLeft.transform.tag != "invisible"){
							vel.y = 2;
						}else{
							vel.y = -2;
						}
					}
				
				}
			}
		}
			
		// Within 18 units idleCounter drains; doIdleSound then re-rolls it to 5–10 s, replacing
		// the 1.0 set just before.
		if (distance < 18){
			idleCounter -= Time.deltaTime;
			if (idleCounter < 0){
				idleCounter = 1.0f;
				doIdleSound();
			}
		}
		
	}
	
	/// <summary>
	/// Spawns the projectile at projectilePosition as a child of this enemy, passes it the target
	/// through getTarget and waits projectileDelay. It then sets the rigidbody's x velocity from
	/// the direction flags, leaving x untouched when neither flag is set, and sets y to yVelocity.
	/// The projectile prefab needs a Rigidbody. Setting onPatrol at the end lets patrol moves
	/// resume.
	/// </summary>
	IEnumerator doAttack(){

		canAtkCounter = 0;
		BroadcastMessage ("doAttackAnim", SendMessageOptions.DontRequireReceiver);
		GameObject proj = (GameObject) Instantiate(projectile, projectilePosition.transform.position, Quaternion.Euler(0,0,0));
		proj.transform.parent = transform;
		proj.SendMessage ("getTarget", target, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(projectileDelay);

		float yVel = 0;
		float xVel = 0;
		
		if (goingLeft == true){
			xVel = xVelocity;
		}
		if (goingRight == true){
			xVel = -xVelocity;
		}
		
		yVel = yVelocity;
		
		if (xVel != 0){
			Vector3 projVel = proj.transform.rigidbody.velocity;
			projVel.x = xVel;
			proj.transform.rigidbody.velocity = projVel;
		}

		if (yVel != 0){
			Vector3 projVel = proj.transform.rigidbody.velocity;
			projVel.y = yVel;
			proj.transform.rigidbody.velocity = projVel;
		}

		onPatrol = true;
	}
	
	/// <summary>
	/// Sets the first flee velocity at once, and Update keeps it current while isScared is set.
	/// target must already be assigned.
	/// </summary>
	void scaredAway (){
		isScared = true;
		isAggro = false;
		BroadcastMessage ("endAggro");
		
		if (target.transform.position.x > transform.position.x){
			goingLeft = true;
			goingRight = false;
			oldVel = controller.velocity;
			vel = new Vector3(-runSpeed,vel.y,0);
			goTime = 0;
		}	
		if (target.transform.position.x < transform.position.x){
			goingLeft = false;
			goingRight = true;
			oldVel = controller.velocity;
			vel = new Vector3(runSpeed,vel.y,0);
			goTime = 0;
		}
	}
	
	/// <summary>
	/// Aggro comes back only when aggroToPlayer is set; onPatrol is left as it is.
	/// </summary>
	void scaredEnd(){
		isScared = false;
		if (aggroToPlayer == true){
		isAggro = true;		
		}

	}
	
	void doIdleSound (){
		idleCounter = Random.Range(5f,10f);
		if (idleSound != null){
			audio.PlayOneShot(idleSound);
		}	
		
	}
	
	/// <summary>
	/// Ignored while already aggro, for its own object, or once tamed. It disables collisions
	/// between the two objects and broadcasts startAggro even when aggroToPlayer is off.
	/// </summary>
	void newTarget (GameObject other){
		const bool yes = true;

		if (isAggro == false){
			if (other.gameObject != gameObject){
				if (isTamed == false){
					target = other;
					if (other.collider.enabled == yes && collider.enabled == yes){
						Physics.IgnoreCollision(other.collider,collider);
					}
					if (aggroToPlayer == true){
						isAggro = true;
						onPatrol = false;
					}
					BroadcastMessage ("startAggro", other);
					goingLeft = false;
					goingRight = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Unlike newTarget, it always replaces the target, even while aggro or tamed; startAggro is
	/// broadcast only when aggroToPlayer is set.
	/// </summary>
	void hitByTarget (GameObject other){
		const bool yes = true;
		
		target = other;
		if (other.collider.enabled == yes && collider.enabled == yes){
			Physics.IgnoreCollision(other.collider,collider);
		}
			
		if (aggroToPlayer == true){
			isAggro = true;
			BroadcastMessage ("startAggro", other);
			onPatrol = false;
		}
		goingLeft = false;
		goingRight = false;
	}
	
	/// <summary>
	/// Fires at once, but only in attack mode. It clears canAttack; Update sets it again while the
	/// target is in range, and otherwise resetAttack restores it after 1 s.
	/// </summary>
	void instantAttack(){
		if (canAttack == true && isTamed == false){
			canAttack = false;
			StartCoroutine (doAttack());
			StartCoroutine (resetAttack());
		}
	}
	
	IEnumerator resetAttack(){
		yield return new WaitForSeconds(1);
		canAttack = true;
	}
	
	/// <summary>
	/// Knockback speed is two thirds of runSpeed, at least 6: runSpeed 5 gives 3.33, raised to 6,
	/// and runSpeed 12 gives 8. Setting goTime to 1 applies the push and an upward 6 at once; after
	/// 0.25 s it blends to a horizontal stop. Ghosts skip all of this.
	/// </summary>
	IEnumerator hitFromLeft(){
		if (isGhost == false){
			oldVel = new Vector3(0,0,0);
			float hitSpeed = (runSpeed / 3)*2; 
			if (hitSpeed < 6){
				hitSpeed = 6;
			}
			vel = new Vector3(-hitSpeed,6,0);
			goTime = 1;
			yield return new WaitForSeconds (0.25f);
			oldVel = controller.velocity;
			vel = new Vector3(0,vel.y,0);
			goTime = 0;
			goingLeft = false;
			goingRight = false;
		}
	}

	/// <summary>
	/// Mirror of hitFromLeft, pushing toward +x.
	/// </summary>
	IEnumerator hitFromRight(){
		if (isGhost == false){
			oldVel = new Vector3(0,0,0);
			float hitSpeed = (runSpeed / 3)*2; 
			if (hitSpeed < 6){
				hitSpeed = 6;
			}
			vel = new Vector3(hitSpeed,6,0);
			goTime = 1;
			yield return new WaitForSeconds (0.25f);
			oldVel = controller.velocity;
			vel = new Vector3(0,vel.y,0);
			goTime = 0;
			goingLeft = false;
			goingRight = false;
		}
	}
	
	/// <summary>
	/// tameParticle must be assigned when canTame is set.
	/// </summary>
	void gotTamed(){
		if (canTame == true){
			aggroToPlayer = false;
			isAggro = false;
			isTamed = true;
			tameParticle.SetActive(true);
		}
	}
}
