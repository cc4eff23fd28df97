using UnityEngine;
using System.Collections;

/// <summary>
/// The deer's controls: it runs, jumps (a second time in the air with jumpPower), attacks toward
/// the way it runs (a dash with dashPower, a razor hoof from the air with razorPower) and lights
/// its antlers (antlerPower). Its stats are kept by playerStats, which the animals share.
/// </summary>
[System.Serializable]
public class baseActions : MonoBehaviour {
	
	public float gravity = 1.25f;
	public float runSpeed = 14;
	public float jumpHeight = 24;
	public float attackSpeed = 18;
	public float dashSpeed = 32;
	public float attackDuration = 0.2f;
	public float knockback = 20; //sideways speed of a knockback
	public float skillEnergy = 3; //energy a dash or a razor hoof needs and spends
	public AudioClip jumpSound;
	public AudioClip attackSound;
	public GameObject dust;
	public int moonflowerId; //the bar ids of the items with an effect of their own, set by the scene
	public int toadId;
	public int beesId;
	public int luckId;
	public float moonflowerTime = 30; //how long a moonflower keeps the deer invisible
	public GameObject bees; //the friendly swarm the bees item lets out
	public int[] powerIds = new int[0]; //the bar ids of fire, ice, hailstorm, fireshield, lightning, light, vine, teleport, divine and tame, as the journal shows them
	public GameObject[] powerEffects = new GameObject[0]; //what each power spawns at the deer, in the same order (a light ray, a vine)
	public float frozenTime = 5; //how long ice holds what it reaches
	public float teleportDistance = 10;
	
	private CharacterController controller;
	private Vector3 vel;
	private Vector3 oldVel;
	private float goTime;
	private float transSpeed = 4;
	private float jumpCounter;
	private int dir; //-1 running left, 1 right, 0 standing
	
	private bool canControl;
	private bool canCeiling = true;
	private bool canSecondJump;
	private bool isAttacking;
	private bool isRazoring;
	private bool razorLanded;
	private bool isTalking;
	private bool isHeld; //in an eagle's claws or a web
	private bool isDead;
	private int power = -1; //the power cast, which reaches what the deer touches for one physics step
	
	private bool jumpPower;
	private bool dashPower;
	private bool razorPower;
	private bool antlerPower;
	
	private int saveNum;
	
	public virtual IEnumerator Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		controller = (CharacterController) GetComponent(typeof(CharacterController));
		
		GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
		cam.SendMessage("getTarget", transform, SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("getSpeed", runSpeed, SendMessageOptions.DontRequireReceiver);
		addPower();
		
		// The deer wakes up (playerAnimator's frames) before control is handed over.
		yield return new WaitForSeconds(4.25f);
		
		if(!isDead) {
			canControl = true;
		}
		transform.tag = "Player";
	}
	
	public virtual void Update () {
		Vector3 flatPos = transform.position;
		flatPos.z = 0.5f;
		transform.position = flatPos;
		
		// As in animalPlayerControls: a small push keeps the controller grounded, and a jump is
		// still allowed 0.15 s after leaving a ledge.
		if(controller.isGrounded) {
			vel.y = -0.2f;
			jumpCounter = 0;
		} else {
			vel.y -= gravity * 50 * Time.deltaTime;
			jumpCounter += Time.deltaTime;
		}
		
		if((controller.collisionFlags & CollisionFlags.Above) != 0 && canCeiling) {
			canCeiling = false;
			vel.y = -1.25f;
			StartCoroutine(ceilingHit());
		}
		
		// A razor hoof hits what it lands in for one physics step.
		razorLanded = false;
		if(isRazoring && controller.isGrounded) {
			isRazoring = false;
			isAttacking = false;
			razorLanded = true;
		}
		
		if(canControl && !isAttacking && !isTalking && !isHeld) {
			int newDir = 0;
			if(Input.GetButton("key1left") || Input.GetAxis("p1horizontal") < 0) {
				newDir = -1;
			}
			if(Input.GetButton("key1right") || Input.GetAxis("p1horizontal") > 0) {
				newDir = 1;
			}
			if(newDir != dir) {
				run(newDir);
			}
			
			if(Input.GetButtonDown("key1jump") || Input.GetButtonDown("p1jump")) {
				doJump();
			}
			
			// Every attack needs skillEnergy (3, as the animals' attacks); a dash or a razor hoof
			// spends it.
			if((Input.GetButtonDown("key1skill") || Input.GetButtonDown("p1skill")) && PlayerPrefs.GetFloat("energy" + saveNum) >= skillEnergy) {
				if(razorPower && !controller.isGrounded) {
					stamp();
				} else if(dir != 0) {
					StartCoroutine(setAttack());
				}
			}
		}
		
		// Footsteps play while running on the ground.
		if(dir != 0 && controller.isGrounded && !isAttacking) {
			if(!audio.isPlaying) {
				audio.Play();
			}
		} else {
			audio.Pause();
		}
		
		goTime += Time.deltaTime * transSpeed;
		if(!isHeld) {
			controller.Move(new Vector3(Mathf.Lerp(oldVel.x, vel.x, goTime) * Time.deltaTime, vel.y * Time.deltaTime, 0));
		}
	}
	
	//runs one way, or stops with 0, blending from the speed the deer has over 0.25 s
	public virtual void run (int newDir) {
		dir = newDir;
		oldVel = controller.velocity;
		vel = new Vector3(runSpeed * dir, vel.y, 0);
		goTime = 0;
	}
	
	public virtual void doJump () {
		if(controller.isGrounded || jumpCounter < 0.15f) {
			jump();
			canSecondJump = true;
		} else if(jumpPower && canSecondJump) {
			canSecondJump = false;
			jump();
			BroadcastMessage("resetJump", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void jump () {
		jumpCounter = 0.15f;
		vel.y = jumpHeight;
		audio.PlayOneShot(jumpSound);
		BroadcastMessage("gotExp", 1, SendMessageOptions.DontRequireReceiver);
		if(dust != null) {
			Instantiate(dust, transform.position - new Vector3(0, 1, 0), Quaternion.Euler(0, 0, 0));
		}
	}
	
	public virtual IEnumerator ceilingHit () {
		yield return new WaitForSeconds(0.1f);
		canCeiling = true;
	}
	
	//a lunge the way the deer runs; with dashPower a faster dash that spends energy
	public virtual IEnumerator setAttack () {
		isAttacking = true;
		audio.PlayOneShot(attackSound);
		
		float speed = attackSpeed;
		if(dashPower) {
			speed = dashSpeed;
			BroadcastMessage("dashed", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage("doEnergy", skillEnergy, SendMessageOptions.DontRequireReceiver);
		} else {
			BroadcastMessage("smallAttack", SendMessageOptions.DontRequireReceiver);
		}
		
		// goTime of 1 skips the blend so the lunge starts at full speed.
		oldVel = controller.velocity;
		vel = new Vector3(speed * dir, vel.y, 0);
		goTime = 1;
		
		yield return new WaitForSeconds(attackDuration);
		
		isAttacking = false;
		run(0);
	}
	
	//stamps down from the air; what it lands in gets razorHit
	public virtual void stamp () {
		isAttacking = true;
		isRazoring = true;
		audio.PlayOneShot(attackSound);
		BroadcastMessage("razorHoof", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("doEnergy", skillEnergy, SendMessageOptions.DontRequireReceiver);
		
		dir = 0;
		oldVel = Vector3.zero;
		vel = new Vector3(0, -jumpHeight, 0);
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if(isAttacking && !isRazoring) {
			StartCoroutine(sendAttack(other.gameObject));
		}
		OnTriggerStay(other);
	}
	
	public virtual void OnTriggerStay (Collider other) {
		if(razorLanded) {
			other.BroadcastMessage("razorHit", 1, SendMessageOptions.DontRequireReceiver);
		}
		// Fire and the fire shield light urns; the dark powers but ice hurt enemies and break what a
		// projectile breaks; ice and hail freeze; divine heals friends and tame tames.
		if(power == 0 || power == 3) {
			other.BroadcastMessage("lightFire", SendMessageOptions.DontRequireReceiver);
		}
		if(power == 0 || (power >= 2 && power <= 4)) {
			other.BroadcastMessage("projectileHit", 1, SendMessageOptions.DontRequireReceiver);
			if(other.tag == "Enemy") {
				other.BroadcastMessage("gotHit", 1, SendMessageOptions.DontRequireReceiver);
			}
		}
		if(power == 1 || power == 2) {
			other.BroadcastMessage("gotFrozen", frozenTime, SendMessageOptions.DontRequireReceiver);
		}
		if(power == 8) {
			other.BroadcastMessage("gotHealed", SendMessageOptions.DontRequireReceiver);
		}
		if(power == 9) {
			other.BroadcastMessage("gotTamed", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//what the lunge meets turns on the deer at once, so its chase is set when the hit lands half way
	//through the attack and knocks it away from the deer (objectHealth breaks only once dash is learned)
	public virtual IEnumerator sendAttack (GameObject other) {
		other.BroadcastMessage("hitByTarget", gameObject, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(attackDuration / 2);
		if(other != null) {
			other.BroadcastMessage("gotHit", 1, SendMessageOptions.DontRequireReceiver);
			other.BroadcastMessage(other.transform.position.x < transform.position.x ? "hitFromLeft" : "hitFromRight", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//reloads the skills, after an elder taught one
	public virtual void addPower () {
		jumpPower = PlayerPrefs.GetInt("jumpPower" + saveNum) == 1;
		dashPower = PlayerPrefs.GetInt("dashPower" + saveNum) == 1;
		razorPower = PlayerPrefs.GetInt("razorPower" + saveNum) == 1;
		antlerPower = PlayerPrefs.GetInt("antlerPower" + saveNum) == 1;
	}
	
	// slot.x is the bar slot (1-6) and slot.y the item id in it. The power button on an empty slot
	// lights the antlers (antlerLight puts them out when the button is let go); on an item it
	// uses one, and on a power it casts it with the energy of a skill.
	public virtual void checkAssignType (Vector2 slot) {
		int barPower = System.Array.IndexOf(powerIds, (int)slot.y);
		if(slot.y == 0 && antlerPower && canControl && PlayerPrefs.GetFloat("energy" + saveNum) > 2) {
			BroadcastMessage("usedLight", SendMessageOptions.DontRequireReceiver);
		} else if(slot.y != 0 && canControl && barPower < 0) {
			useItem((int)slot.x, (int)slot.y);
		} else if(slot.y != 0 && canControl && PlayerPrefs.GetFloat("energy" + saveNum) >= skillEnergy) {
			StartCoroutine(castPower(barPower));
		}
	}
	
	//spends the energy, spawns the power's effect, and the teleport moves the deer the way it faces
	public virtual IEnumerator castPower (int barPower) {
		BroadcastMessage("doEnergy", skillEnergy, SendMessageOptions.DontRequireReceiver);
		if(barPower < powerEffects.Length && powerEffects[barPower] != null) {
			Instantiate(powerEffects[barPower], transform.position, Quaternion.Euler(0, 0, 0));
		}
		if(barPower == 7) {
			controller.Move(new Vector3(teleportDistance * Mathf.Sign(transform.localScale.x), 0, 0));
		}
		power = barPower;
		yield return new WaitForFixedUpdate();
		power = -1;
	}
	
	//the journal takes the item off its bar slot, its buff shows and its effect runs
	public virtual void useItem (int slot, int id) {
		GameObject gui = GameObject.Find("GUI");
		gui.BroadcastMessage("useAssign", slot, SendMessageOptions.DontRequireReceiver);
		gui.BroadcastMessage("addBuff", id, SendMessageOptions.DontRequireReceiver);
		if(id == moonflowerId) {
			StartCoroutine(moonflower());
		}
		if(id == toadId) {
			BroadcastMessage("useToadTextures", SendMessageOptions.DontRequireReceiver);
			gui.BroadcastMessage("playerIsToad", SendMessageOptions.DontRequireReceiver);
		}
		if(id == beesId) {
			Instantiate(bees, transform.position, Quaternion.Euler(0, 0, 0));
		}
		if(id == luckId) {
			PlayerPrefs.SetInt("luck" + saveNum, PlayerPrefs.GetInt("luck" + saveNum) + 1);
		}
	}
	
	public virtual IEnumerator moonflower () {
		BroadcastMessage("usedMoonflower", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(moonflowerTime);
		BroadcastMessage("removeMoonflower", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void startedTalking () {
		isTalking = true;
		run(0);
	}
	
	public virtual void stoppedTalking () {
		isTalking = false;
	}
	
	//the eagle carries the deer as its child, and a web holds it, so it does not move itself
	public virtual void grabbedByEagle () {
		hold(true);
	}
	
	public virtual void eagleLetGo () {
		hold(false);
	}
	
	public virtual void caughtInWeb () {
		hold(true);
	}
	
	public virtual void breakFromWeb () {
		hold(false);
	}
	
	public virtual void hold (bool held) {
		isHeld = held;
		run(0);
		vel.y = 0;
	}
	
	public virtual void knockbackLeft () {
		knock(-1);
	}
	
	public virtual void knockbackRight () {
		knock(1);
	}
	
	//thrown to one side and a little up, blending back to a stop
	public virtual void knock (int side) {
		run(0);
		oldVel = new Vector3(knockback * side, 0, 0);
		vel.y = jumpHeight / 2;
	}
	
	public virtual IEnumerator eatAnimation () {
		// Eating holds the deer still on the ground for 0.25 s.
		if(controller.isGrounded && canControl) {
			canControl = false;
			run(0);
			yield return new WaitForSeconds(0.25f);
			if(!isDead) {
				canControl = true;
			}
		}
	}
	
	public virtual void died () {
		// The tag changes so enemies stop treating the deer as the player.
		isDead = true;
		canControl = false;
		transform.tag = "invisible";
		run(0);
		BroadcastMessage("stopLight", SendMessageOptions.DontRequireReceiver);
	}
}
