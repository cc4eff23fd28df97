/*
 * Drives a companion deer through a CharacterController: it wanders, follows the player, hops
 * obstacles, eats food and grows. Update sets a target velocity `vel` and eases toward it from
 * `oldVel` as `goTime` rises, so every change of heading stores the current velocity in `oldVel`
 * and resets `goTime` to 0. Gravity, jumps and ledge hops act on `vel.y`. The block underneath is
 * found by a downward raycast and reports back through `receiveId`, and `setBlock`/`setDeathId`
 * write that block and the deer's position to PlayerPrefs under the `saveNum` slot. Other
 * components on the object react to broadcasts such as sitDown, doIdle, eatAnimation and grow.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class babyDeer : MonoBehaviour
{

	public float jumpHeight = 14;
	public float runSpeed = 9f;
	public float walkSpeed = 3f;
	
	private RaycastHit ray;
	private CharacterController controller;
	private GameObject target;
	private bool onPatrol = true;
	private bool isAggro;
	private bool dir;
	private bool isClose;
	private float gravity = 1f;
	private float transSpeed = 3f;
	private float goTime;
	private float patrolCounter = 0.5f;
	private float jumpCounter;
	private int idleCount;
	private Vector3 oldVel;
	private Vector3 vel;	
	private Vector3 origPos;
	private float origX;
	private float playerX;
	private int myId;
	private float checkIdCounter;
	private RaycastHit rayRight;
	private RaycastHit rayLeft;
	private RaycastHit rayDown;
	private bool canMove = true;
	private float groundCounter;
	private bool isSitting;
	private bool playerHere;
	private bool canDown = true;
	private int saveNum;
	private int foodCount;
	private int babyType;

	public void Awake () {
		
		// `saveNum` picks the save slot, and every PlayerPrefs key this class uses is suffixed
		// with it.
		saveNum = PlayerPrefs.GetInt("saveNum");
	
		transform.name = "babyDeer";
		
		// Turns off collisions with every other Friendly-tagged object, so the deer passes through
		// them; its own transform is skipped.
		GameObject[] friendlies = GameObject.FindGameObjectsWithTag("Friendly");
		for (int i = 0, l = friendlies.Length; i < l; i++)
			if (transform.collider != null && friendlies[i].transform != transform)
				Physics.IgnoreCollision(friendlies[i].collider, collider);
	
		target = GameObject.FindGameObjectWithTag("Player");
			
		// Seeds `oldVel` so the first eased move starts at speed 4 toward the player's side.
		if (target != null)
			if (target.transform.position.x > transform.position.x)
				oldVel.x = 4;
			else
				oldVel.x = -4;	
		
		Physics.IgnoreCollision(target.collider, collider);		
			
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		origPos = transform.position;
		origX = transform.localScale.x;	
		
		// Asks the block below for its id right away; Update repeats this once per second while
		// the player is within 20 units.
		getBlockId();
	
	}	
	
	public void Update () {
	
		// Because && binds tighter than ||, a key1down press toggles sitting on its own, while the
		// vertical axis above 0.75 toggles only when `canDown` is set. `canDown` comes back once
		// the axis is at 0 or below.
		if (playerHere) {
			if (Input.GetButtonDown("key1down") || Input.GetAxis("p1vertical") > 0.75f && canDown)
				if (!isSitting) {	
					 canDown = false;
					 isSitting = true;
					BroadcastMessage("sitDown");
				} else {
					canDown = false;
					isSitting = false;
					BroadcastMessage("standUp");
				}
			if (!(Input.GetAxis("p1vertical") > 0))
				canDown = true;	
		}
		
	
		// Mirrors localScale.x so the sprite faces the way it is actually moving; `origX` is the
		// unmirrored scale.
		if (controller.velocity.x < 0)
			if (transform.localScale.x != -origX) {
				Vector3 scale = transform.localScale;
				scale.x = -origX;
				transform.localScale = scale;
			}
			
		if (controller.velocity.x > 0) 
			if (transform.localScale.x != origX) {
				Vector3 scale = transform.localScale;
				scale.x = origX;
				transform.localScale = scale;
			}
		
		var dist = Vector3.Distance (target.transform.position, transform.position);
		
		Vector3 pos = transform.position;
		// Pins z to 0.5 every frame, which keeps the deer in the 2D play plane.
		pos.z = 0.5f;
		transform.position = pos;
		
		if (!isSitting) {
		
			// When `patrolCounter` runs out, a roll of 0–4 decides the next move. A 0 walks left
			// at 4 and a 1 walks right at 4. A 2–4 stands still for a longer 1.5–4 s, and exactly
			// the second stand in a row broadcasts doIdle.
			if (onPatrol) {
				patrolCounter -= Time.deltaTime;
				if (patrolCounter < 0) {
					var newDir = Random.Range(0, 5);
					patrolCounter = Random.Range(1f, 3f);
					if (newDir == 0) {
						idleCount = 0;
						dir = false;
						oldVel = controller.velocity;
						vel = new Vector3 (-4, vel.y, 0);
						goTime = 0;
					}	
					if (newDir == 1) {
						idleCount = 0;
						dir = true;
						oldVel = controller.velocity;
						vel = new Vector3 (4, vel.y, 0);
						goTime = 0;
					}	
					if (newDir >= 2) {
						idleCount ++;
						patrolCounter = Random.Range(1.5f, 4f);
						oldVel = controller.velocity;
						vel = new Vector3 (0, vel.y, 0);
						goTime = 0;
						if (idleCount == 2)
							BroadcastMessage("doIdle", SendMessageOptions.DontRequireReceiver);	
					}
						
				}	
			}
		
			// Following starts within 15 units and stops beyond 16; the gap stops it flipping
			// every frame at one border. `dir` is set opposite to the player's side, so the checks
			// below start a run toward the player on this pass.
			if (!isAggro && dist < 15) {
				dir = true;
				onPatrol = false;
				isAggro = true;
				if (target.transform.position.x > transform.position.x && dir == true)
					dir = false;
				else
					dir = true;
			}
			
			if (isAggro && dist > 16) {
				onPatrol = true;
				isAggro = false;
			}
		
			if (isAggro && canMove) {
				
				if (controller.velocity.x == 0) {
					if (target.transform.position.x > transform.position.x)
						if (transform.localScale.x != origX) {
							Vector3 scale = transform.localScale;
							scale.x = origX;
							transform.localScale = scale;
						}
					if (target.transform.position.x < transform.position.x)
						if (transform.localScale.x != -origX) {
							Vector3 scale = transform.localScale;
							scale.x = -origX;
							transform.localScale = scale;
						}
				}
				
				// `dir` holds the current run direction, so a run command is issued only once each
				// time the player crosses to the other side.
				if (target.transform.position.x < transform.position.x && dir && !isClose) {
					dir = false;
					oldVel = controller.velocity;
					vel = new Vector3 (-runSpeed, vel.y, 0);
					goTime = 0;
				}
				
				if (target.transform.position.x > transform.position.x && !dir && !isClose) {
					dir = true;
					oldVel = controller.velocity;
					vel = new Vector3 (runSpeed, vel.y, 0);	
					goTime = 0;
				}
				
				// Within 5 units the deer halts and goes back to wandering. Once past 6, `dir` is
				// again set opposite the player's side, so the next frame starts a fresh run
				// toward the player.
				if (dist < 5 && !isClose) {
					onPatrol = true;
					isClose = true;
					oldVel = controller.velocity;
					vel = new Vector3 (0, vel.y, 0);	
					goTime = 0;
				}
							
				if (dist > 6 && isClose) {
					isClose = false;
					onPatrol = false;
						if (target.transform.position.x < transform.position.x)
							dir = true;
						else
							dir = false;
				}
				
				// Inside 2.5 units the target speed is forced to zero on every frame, overriding
				// any patrol move.
				if (dist < 2.5f && onPatrol) {
					oldVel = controller.velocity;
					vel = new Vector3 (0, vel.y, 0);	
					goTime = 0;
				}
			}
		}else {
			// While sitting, both ends of the blend have zero x, so the Lerp below gives no
			// sideways motion.
			vel.x = 0;
			oldVel.x = 0;
		}
	
		// The controller is only moved, and the block id only refreshed, while the player is
		// within 20 units.
		if (dist < 20) {
			goTime += Time.deltaTime;
		
			// Lerp clamps `goTime` at 1, so a new heading reaches full speed after about a second.
			// For example, `oldVel.x` 0, `vel.x` 9 and `goTime` 0.5 give 4.5 units per second.
			controller.Move(new Vector3 (Mathf.Lerp(oldVel.x * Time.deltaTime, vel.x * Time.deltaTime, goTime), vel.y * Time.deltaTime, 0));
			
			checkIdCounter += Time.deltaTime;
			
			if (checkIdCounter > 1) {
				checkIdCounter = 0;
				getBlockId();
			}
		}
		
		jumpCounter -= Time.deltaTime;
		
		if (!isSitting) {
		
			// Two jump triggers look along the current heading. One fires when moving faster than
			// 10 with an obstacle under 6 units away. The other fires when an obstacle is under
			// 0.75 away and the player is more than 5 away. Hits tagged Player, invisible or Food
			// and trigger colliders are ignored, but an object named forestfireSingle(Clone)
			// always counts. Both need ground contact and an expired 1.5 s `jumpCounter`.
			if (dir && Physics.Raycast(transform.position, transform.right, out rayRight)) {
	
			if (rayRight.distance < 6 && controller.velocity.x > 10 && rayRight.transform.tag != "Player" &&
				rayRight.transform.tag != "invisible" && rayRight.transform.tag != "Food" && !rayRight.collider.isTrigger   ||
				rayRight.distance < 6 && controller.velocity.x > 10 && rayRight.transform.name == "forestfireSingle(Clone)")
				if (controller.isGrounded && jumpCounter <= 0 ) {
					vel.y = jumpHeight;
					jumpCounter = 1.5f;
				}
			
			if (rayRight.distance < 0.75f && dist > 5 && rayRight.transform.tag != "Player" &&
				rayRight.transform.tag != "invisible" && rayRight.transform.tag != "Food" && !rayRight.collider.isTrigger  ||
				rayRight.distance < 0.75f && dist > 5 && rayRight.transform.name == "forestfireSingle(Clone)")
				if (controller.isGrounded && jumpCounter <= 0 ) {
					vel.y = jumpHeight;
					jumpCounter = 1.5f;
				}
					
			}
	
	
			if (!dir && Physics.Raycast(transform.position, -transform.right, out rayLeft)) {
			
			if (rayLeft.distance < 6 && controller.velocity.x < -10 && rayLeft.transform.tag != "Player" &&
				rayLeft.transform.tag != "Food" && rayLeft.transform.tag != "invisible" && !rayLeft.collider.isTrigger  ||
				rayLeft.distance < 6 && controller.velocity.x < -10 && rayLeft.transform.name == "forestfireSingle(Clone)")
					if (controller.isGrounded && jumpCounter <= 0 ) {
						vel.y = jumpHeight;
						jumpCounter = 1.5f;
					}
			
			if (rayLeft.distance < 0.75f && dist > 5 && rayLeft.transform.tag != "Player" && 
				rayLeft.transform.tag != "Food" && rayLeft.transform.tag != "invisible" && !rayLeft.collider.isTrigger ||
				rayLeft.distance < 0.75f && dist > 5 && rayLeft.transform.name == "forestfireSingle(Clone)")
					if (controller.isGrounded && jumpCounter <= 0 ) {
						vel.y = jumpHeight;
						jumpCounter = 1.5f;
					}	
			
			}
			
		
			// During the first 0.15 s airborne, if the ground below is more than 5 units away,
			// `vel.y` is set to `jumpHeight`, so stepping off a tall drop gives an upward hop.
			if (Physics.Raycast(transform.position, -transform.up, out rayDown)) {
					if (groundCounter < 0.15f)
						if (rayDown.distance > 5)
							vel.y = jumpHeight;
			}
		}
		
		// Gravity of 50 per second squared applies only in the air. On the ground, `vel.y` is
		// capped at -1.5 so the controller keeps pressing down and stays grounded.
		if (!controller.isGrounded) {
			vel.y -= 50 * Time.deltaTime;	
			groundCounter += Time.deltaTime;
		}else {
			groundCounter = 0;
			if (vel.y < -1.5f)
				vel.y = -1.5f;
		}
		
	}
	
	/// <summary>
	/// Sends this object to the parent of whatever is directly below; a receiver calling back
	/// `receiveId` stores the id in `myId`.
	/// </summary>
	public void getBlockId () {
		if (Physics.Raycast(transform.position, -transform.up, out ray))
			if (ray.transform.parent != null)
				ray.transform.parent.SendMessage("returnId", gameObject, SendMessageOptions.DontRequireReceiver);
	}	
	
	public void receiveId (int theId) {
		myId = theId;
	}
	
	/// <summary>
	/// Saves the growth stage, then hands this object to the block below through returnBabyId. With
	/// nothing beneath it, the last stored `myId` is saved half a second later instead.
	/// </summary>
	public void setBlock () {
		
		PlayerPrefs.SetInt("babyType" + saveNum, babyType);
		
		if (Physics.Raycast(transform.position, -transform.up, out ray)) {
			if (ray.transform.parent != null) {
				ray.transform.parent.SendMessage("returnBabyId", gameObject, SendMessageOptions.DontRequireReceiver);
			}	
		} else {
			StartCoroutine(setDeathId(myId));		
		}	
		
	}	
	
	/// <summary>
	/// Writes the block id and position under the player keys. In gameMode 1, the save point moves
	/// here only when this x is further right than the stored saveX, and the GUI is then told to
	/// show savedGameFade.
	/// </summary>
	public IEnumerator setDeathId (int theId) {
		yield return new WaitForSeconds (0.5f);
		
		PlayerPrefs.SetInt("playerBlock" + saveNum, theId);
		PlayerPrefs.SetFloat("playerX" + saveNum, transform.position.x);
		PlayerPrefs.SetFloat("playerY" + saveNum, transform.position.y);
		
		var checkMode = PlayerPrefs.GetInt("gameMode" + saveNum);
		
		if (checkMode == 1) {
			var checkX = PlayerPrefs.GetFloat("saveX" + saveNum);
			if (checkX < transform.position.x) {
				PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
				PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
				PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
			}
			var gui = GameObject.Find("GUI");
			gui.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	/// <summary>
	/// For food, movement stops for 0.2 s; `goTime` 1 makes the blend jump straight to zero.
	/// Afterwards the earlier velocity becomes the target again and is eased in from the current
	/// one.
	/// </summary>
	public IEnumerator OnTriggerEnter (Collider other) {
		
		if (other.tag == "Player" || other.tag == "invisible")
			playerHere = true;
	
		if (other.tag == "Food") {
	
			canMove = false;
			oldVel = controller.velocity;
			vel = new Vector3 (0, vel.y, 0);	
			goTime = 1;
			BroadcastMessage("eatAnimation", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage("addHealth", 1, SendMessageOptions.DontRequireReceiver);
			other.SendMessage("stoleFood", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds (0.2f);
			canMove = true;
			vel = oldVel;	
			oldVel = controller.velocity;
			goTime = 0;
			foodCount ++;
		
		}
	
		// This check runs on every trigger entry. Each fifth food grows the baby one stage, up to
		// the slot's stored deerType; for example `babyType` 1 with deerType 3 grows to 2.
		if (foodCount >= 5) {
			foodCount = 0;
			var checkType = PlayerPrefs.GetInt("deerType" + saveNum);
			if (babyType < checkType) {		
				babyType ++;
				BroadcastMessage("grow", babyType);
			}
		}	
	}
	
	/// <summary>
	/// `playerHere` tracks only Player and invisible colliders, matching OnTriggerEnter.
	/// </summary>
	public void OnTriggerExit (Collider other) {
		
		if (other.tag == "Player" || other.tag == "invisible")
			playerHere = false;
		
	}
	
}
