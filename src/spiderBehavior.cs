/*
 * Moves a spider on the ground or the ceiling with a CharacterController. Each frame it picks a
 * target velocity vel from aggro, fear and distance, then eases from oldVel toward vel as goTime
 * rises. For that reason, every place that sets vel also stores oldVel and zeroes goTime.
 * newTarget starts aggro, scaredAway and scaredEnd switch fleeing on and off, and the hitFrom
 * coroutines apply knockback. Within 7 units it stops, faces the target and spits about every 3
 * seconds. It drops aggro beyond 16 units and is destroyed beyond 300 units or when nothing lies
 * below it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class spiderBehavior : MonoBehaviour {
	
	public bool onCeiling;
	
	public float runSpeed = 5;
	float gravity = 1;
	float transitionSpeed = 4;
	/// <summary>
	/// Starts at 2.5, so the first spit comes about half a second after the spider stops in range.
	/// doAttack resets it to 0, so later spits come three seconds apart.
	/// </summary>
	float canAtkCounter = 2.5f;
	
	private Vector3 oldVel;
	private Vector3 vel;
	public GameObject spiderSpit;
	public bool straightShot;
	
	private GameObject target;
	private CharacterController controller;
	private bool isAggro;
	private bool goingLeft;
	private bool goingRight;
	private bool canAttack;
	private bool isScared;
	private float goTime;
	private float groundCounter;
	
	private float randIdleCounter;
	
	public AudioClip idleSound;
	public AudioClip attackSound;
	private float idleCounter;
	
	
	private float origScale;
	
	public void  Start (){
		// Detaches from its parent so that localScale and position act in world space.
		transform.parent = null;
		
		origScale = transform.localScale.x;
		randIdleCounter = Random.Range(1.5f, 6f);
		if (onCeiling) {
			Vector3 scale = transform.localScale;
			// A ceiling spider is flipped upside down with a negative y scale, and switchToGround
			// sets it back to 1.
			scale.y = -1;
			transform.localScale = scale;
		}
		
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		
		idleCounter = Random.Range(5f, 10f);
		
	}
	
	private RaycastHit hit;
	public void Update () {
		// Destroys the spider when a ray along its down axis hits nothing at all.
		if (Physics.Raycast(transform.position, -transform.up, out hit)) {
		} else {
			Destroy(gameObject);
		}
		
		// The sign of scale x follows the real horizontal motion of the controller.
		if (controller.velocity.x < 0) {
			if (transform.localScale.x != -origScale) {
				Vector3 scale = transform.localScale;
				scale.x = -origScale;
				transform.localScale = scale;
			}
		}
		
		if (controller.velocity.x > 0) {
			if (transform.localScale.x != origScale) {
				Vector3 scale = transform.localScale;
				scale.x = origScale;
				transform.localScale = scale;
			}
		}
		
		// Aggro ends once the target's tag is no longer Player.
		if (isAggro) {
			if (target.transform.tag != "Player") {
				isAggro = false;
			}
		}
		
		float dist = 0;
		if (target != null) {
			dist = Vector3.Distance(target.transform.position, transform.position);
		}
		
		Vector3 pos = transform.position;
		// Pins z to 0.5 every frame, so all movement stays in one plane.
		pos.z = 0.5f;
		transform.position = pos;
		
		if (isAggro) {
			if (dist > 16) {
				isAggro = false;
				
				oldVel = controller.velocity;
				vel = new Vector3(0,0,0);
				goTime = 0;
				
				goingLeft = false;
				goingRight = false;
			}
		}
		
		// While scared, vel points away from the target. The going flags mean oldVel and goTime
		// are reset only when the direction actually flips.
		if (isScared) {
			if (target.transform.position.x > transform.position.x && !goingLeft) {
			
				goingLeft = true;
				goingRight = false;
				
				oldVel = controller.velocity;
				vel = new Vector3(-runSpeed,0,0);
				goTime = 0;
				
				
			}
			
			if (target.transform.position.x < transform.position.x && !goingRight) {
			
				goingLeft = false;
				goingRight = true;
				
				oldVel = controller.velocity;
				vel = new Vector3(runSpeed,0,0);
				goTime = 0;
				
				
			}
			
		}
		
		
		
		if (isAggro) {
			
			// Beyond 7 units, while not attacking, it chases the target and sets vel again only on
			// a direction flip.
			if (dist > 7) {
				if (!canAttack && !isScared) {
					if (target.transform.position.x > transform.position.x && !goingRight) {
					
						goingRight = true;
						goingLeft = false;
						
						oldVel = controller.velocity;
						vel = new Vector3(runSpeed,0,0);
						goTime = 0;
						
						
					}
					
					if (target.transform.position.x < transform.position.x && !goingLeft) {
					
						goingLeft = true;
						goingRight = false;
						
						oldVel = controller.velocity;
						vel = new Vector3(-runSpeed,0,0);
						goTime = 0;
					}
				}
			}
			
			// On entering range, the spider eases to a stop once. It then faces the target with a
			// fixed scale x of -2 or 2.
			if (dist < 7 && !isScared) {
				
				if (!canAttack) {
					canAttack = true;
					oldVel = controller.velocity;
					vel = new Vector3(0,0,0);
					goTime = 0;
				}
				
				
				
				
				if (target.transform.position.x < transform.position.x) {
					if (transform.localScale.x != -2) {
						Vector3 scale = transform.localScale;
						scale.x = -2;
						transform.localScale = scale;
					}
					}

					if (target.transform.position.x > transform.position.x) {
						if (transform.localScale.x != 2) {
							Vector3 scale = transform.localScale;
							scale.x = 2;
							transform.localScale = scale;
						}	
					}

					if (canAttack && !isScared) {
						canAtkCounter += Time.deltaTime;
						
						if (canAtkCounter > 3) {
							if (attackSound != null) {
								if (dist < 18) {
									 audio.PlayOneShot(attackSound);
									 
								}
								
							}
							
						
							// doAttack zeroes canAtkCounter at once, so this starts only one
							// coroutine per cycle.
							StartCoroutine(doAttack());
						
						}
					}

			}
			
			// Leaving the range clears canAttack and both direction flags, so the chase block
			// picks a direction again on the next frame.
			if (dist > 7) {
				if (canAttack) {
				
					canAttack = false;
				
					goingLeft = false;
					goingRight = false;
				}
			}
			
			
		}
		if (!isAggro) {
			
			randIdleCounter -= Time.deltaTime;
			if (randIdleCounter <= 0) {
				BroadcastMessage("doIdle", SendMessageOptions.DontRequireReceiver);
				randIdleCounter = Random.Range(1.5f, 6f);
			}
			
		}
		
		// On the ground, vel.y loses 1 each frame while airborne and is held at -1 when grounded.
		if (!controller.isGrounded && !onCeiling) {
			vel.y = vel.y - gravity;
		} else if (!onCeiling) {
			vel.y = -1;
		}
		
		
		if (onCeiling) {
			// On the ceiling the sign is reversed: vel.y grows upward until the controller touches
			// something above.
			if ((controller.collisionFlags & CollisionFlags.CollidedAbove) == 0) {
				
					vel.y = vel.y + gravity;
				
			}
		}
		
		// With transitionSpeed 4, goTime reaches 1 a quarter second after a reset, and after that
		// Lerp clamps to vel. For example, halfway there with oldVel 0 and vel -5, the spider
		// moves at -2.5 per second.
		goTime += Time.deltaTime * transitionSpeed;
        controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));
        
		// If the spider loses contact above for more than 0.05 s, it switches to ground mode. Any
		// contact above resets the timer.
		if (onCeiling) {
			if ((controller.collisionFlags & CollisionFlags.CollidedAbove) == 0) {
				groundCounter += Time.deltaTime;
				if (groundCounter > 0.05f) {
					switchToGround();
				}
			} else {
				groundCounter = 0;
			}
		}
		
		
		
		// With no target, dist stays 0, so the idle timer still runs.
		if (dist < 18) {
			idleCounter -= Time.deltaTime;
			if (idleCounter < 0) {
				if (dist < 18) {
					doIdleSound();
					idleCounter = Random.Range(4f, 8f);
				}
			}
		}
		
		
			
		if (dist > 300) {
			Destroy(gameObject);
		}
	}

	public void switchToGround () {
		// Clears onCeiling, so gravity pulls downward from the next frame. It also turns upright
		// and moves up 0.5.
		vel.y = 0;
		onCeiling = false;
		Vector3 scale = transform.localScale;
		scale.y = 1;
		transform.localScale = scale;
		Vector3 pos = transform.position;
		pos.y = transform.position.y + 0.5f;
		transform.position = pos;
		
	}
	
	public IEnumerator doAttack () {
	
		canAtkCounter = 0;
		BroadcastMessage ("spitAttack", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (0.5f);
		// The spit appears half a second after the spitAttack broadcast. It spawns a quarter of
		// scale x toward the facing side and 0.25 up.
		GameObject spit = (GameObject)Instantiate(spiderSpit, transform.position+new Vector3(transform.localScale.x/4,0.25f,0), Quaternion.Euler (0,0,0));
		float yVel = 0;
		float xVel = 0;
		
		// An arcing shot gets a random horizontal speed of 14 to 22 toward the facing side. It
		// rises at 8, or falls at 2 from the ceiling. A straight shot flies level at 40.
		if (!straightShot) {
			if (onCeiling) {
				yVel = -2; 
			} else {
				yVel = 8;
			}
			
			if (transform.localScale.x > 0) {
				xVel = Random.Range(14f, 22f);
			}
			
			if (transform.localScale.x < 0) {
				xVel = Random.Range(-14f, -22f);
			}
		
		} else {
			yVel = 0;
		
		
			if (transform.localScale.x > 0) {
				xVel = 40;
			} else {
				xVel = -40;
			}
		}
		
		
		
		spit.transform.rigidbody.velocity = new Vector3 (xVel, yVel, 0);
	
	
	}
	
	public void OnTriggerEnter (Collider other) {
		bool shouldSwitch = true;
		
		// shouldSwitch is true, so only a ceiling spider touching an object named Player drops
		// down.
		if (other.name == "Player" && onCeiling == shouldSwitch) {
			switchToGround ();
		}
	}
	
	public void scaredAway () {
		// Expects newTarget to have set target already, and flees along x away from it.
		isScared = true;
		isAggro = false;
		
		if (target.transform.position.x > transform.position.x) {
			goingLeft = true;
			goingRight = false;
			
			oldVel = controller.velocity;
			vel = new Vector3(-runSpeed,0,0);
			goTime = 0;
			
		}
		
		if (target.transform.position.x < transform.position.x) {
			goingLeft = false;
			goingRight = true;
			
			oldVel = controller.velocity;
			vel = new Vector3(runSpeed,0,0);
			goTime = 0;
			
		}
			
		
	}
		
	public void scaredEnd () {
		isScared = false;
		// Aggro resumes on the same target.
		isAggro = true;
	}
		
	public void doIdleSound () {
		// When Update calls this, it replaces idleCounter right afterwards with a value from 4 to
		// 8.
		idleCounter = Random.Range(5f, 10f);
		if (idleSound != null) {
			audio.PlayOneShot(idleSound);
		}
	}
	
	public void newTarget (GameObject other) {
		// While already aggro, new targets are ignored until distance or a tag change ends aggro.
		if (!isAggro) {
			target = other;
			isAggro = true;
			goingLeft = false;
			goingRight = false;
		}
	}
	
	public IEnumerator hitFromLeft () {
		oldVel = new Vector3(0,0,0);
		
		// Knockback speed is two thirds of runSpeed, but never less than 6. With runSpeed 5 that
		// gives 3.33, which is raised to 6.
		float hitSpeed = runSpeed/3*2;
		if (hitSpeed < 6) {
			hitSpeed = 6;
		}
		
		vel = new Vector3(-hitSpeed,6,0);
		// goTime 1 applies the knockback at once. After 0.25 s, horizontal speed eases back to 0
		// and the current vel.y is kept.
		goTime = 1;
		yield return new WaitForSeconds(0.25f);
		oldVel = controller.velocity;
		vel = new Vector3(0,vel.y,0);
		goTime = 0;
		
		goingLeft = false;
		goingRight = false;
	}
	
	public IEnumerator hitFromRight () {
		oldVel = new Vector3(0,0,0);
		
		float hitSpeed = runSpeed/3*2;
		if (hitSpeed < 6) {
			hitSpeed = 6;
		}
		
		
		vel = new Vector3(hitSpeed,6,0);
		goTime = 1;
		yield return new WaitForSeconds(0.25f);
		oldVel = controller.velocity;
		vel = new Vector3(0,vel.y,0);
		goTime = 0;
		
		goingLeft = false;
		goingRight = false;
	}

}
