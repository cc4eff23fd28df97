/*
 * Drives a boss enemy that chases a target along x, lunges to bite it and loses health only while
 * dazed. A newTarget message from an object tagged Player or invisible starts the chase, the
 * health bar and the boss music. A stalactiteHit message dazes it for four seconds, and only then
 * can takeHealth land. Update blends horizontal speed from oldVel to vel as goTime climbs, and
 * both the chase steps and setupAttack set those three fields.
 */
using UnityEngine;
using System.Collections;

public class cobraBehavior : MonoBehaviour {
	public int health = 40;
	public float speed = 6;
	public GameObject bite;
	public GameObject blood;
	public Material hurtMaterial;
	public GameObject deathAnimation;
	public GameObject headTrigger;
	public GameObject headCollider;
	public GameObject starParticle;
	public GameObject healthBar;
	public AudioClip attackSound;
	public AudioClip hurtSound;
	public GameObject[] reward;
	private CharacterController controller;
	private GameObject target;
	private Material origMaterial;
	private bool isAggro;
	private Vector3 vel;
	private Vector3 oldVel;
	private float goTime;
	private float origX;
	private bool isWalking;
	private bool isDazed;
	private bool isAttacking;
	private bool goingLeft;
	private bool goingRight;
	private bool canDamage = true;
	private bool canHurt = true;
	private GameObject bossBar;
	private float randIdle = 5;
	private float idleCounter;
	private RaycastHit hit;
	private int origHealth;
	private GameObject music;
	void Start () {
		origX = transform.localScale.x;
		if (origX<0) {
			origX = origX*-1;
		}
		origMaterial = GetComponent<Renderer>().material;
		controller = GetComponent<CharacterController>();
		origHealth = health;
		music = GameObject.Find("Music");
	}

	void Update () {
		float targetDis = 0;
		Vector3 pos = transform.position;
		pos.z = 0;
		transform.position = pos;
		if (controller.isGrounded==false) {
			// While airborne, fall speed grows at 50 units per second squared; once grounded it is
			// replaced by a constant -3 instead of growing.
			vel.y = vel.y - 50*Time.deltaTime;
		} else {
			vel.y = -3;
		}
		// Facing follows the controller's actual horizontal velocity, and zero velocity leaves
		// facing unchanged; origX holds the unsigned scale, so the sign alone picks the side.
		if (controller.velocity.x < 0) {
			Vector3 scale = transform.localScale;
			scale.x = -origX;
			transform.localScale = scale;
		}
		if (controller.velocity.x > 0) {
			Vector3 scale = transform.localScale;
			scale.x = origX;
			transform.localScale = scale;
		}
		if (isDazed==true) {
			vel = new Vector3(0,0,0);
			oldVel = new Vector3(0,0,0);
		}
		if (isAggro==true && target != null && isDazed==false) {
			// While chasing, hurtSound plays at random intervals of 5 to 12 seconds, and a new
			// interval is drawn after each play.
			idleCounter = idleCounter+Time.deltaTime;
			if (idleCounter > randIdle) {
				idleCounter = 0;
				randIdle = Random.Range(5f,12f);
				GetComponent<AudioSource>().PlayOneShot(hurtSound);
			}
			targetDis = target.transform.position.x-transform.position.x;
			if (targetDis < 0) {
				targetDis = targetDis*-1;
			}
			if (isWalking==true) {
				// Each direction branch runs only when the target changes side, so oldVel and
				// goTime are reset once per turn rather than every frame.
				if (target.transform.position.x < transform.position.x) {
					if (goingLeft==false) {
						goingLeft = true;
						goingRight = false;
						vel.x = -speed;
						oldVel = controller.velocity;
						goTime = 0;
					}
				}
				else {
					if (goingRight == false) {
						goingRight = true;
						goingLeft = false;
						vel.x = speed;
						oldVel = controller.velocity;
						goTime = 0;
					}
				}
				// setupAttack sets isWalking false, which keeps this whole block from running
				// again until the attack ends 1.5 seconds later.
				if (targetDis < 7.5f && isAttacking==false) {
					isAttacking = true;
					if (attackSound != null) {
						GetComponent<AudioSource>().PlayOneShot(attackSound);
					}
					StartCoroutine(setupAttack());
				}
				// Closer than 4.5 units with no attack running, both direction flags are set to
				// mark a halt, and neither direction branch above can fire while both are true.
				// goTime 0.5 starts the blend halfway, so a speed of 6 first drops to about 3.
				if (isAttacking==false && targetDis < 4.5f) {
					goingLeft = true;
					goingRight = true;
					vel.x = 0;
					oldVel = controller.velocity;
					goTime = 0.5f;
				}
				if (targetDis > 4.5f && goingLeft==true && goingRight==true) {
					goingLeft = false;
					goingRight = false;
				}
				if (targetDis > 60) {
					goingLeft = false;
					goingRight = false;
					isAggro = false;
					target = null;
					isAttacking = false;
					isDazed = false;
					health = origHealth;
					if (bossBar != null) {
						Destroy(bossBar);
					}
					music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
				}
			}
		} else {
			bite.GetComponent<Collider>().enabled = false;
		}
		// goTime rises at twice real time, so the blend from oldVel.x to vel.x completes in half a
		// second; Lerp clamps any factor beyond 1.
		goTime = goTime+Time.deltaTime*2;
		controller.Move(new Vector3(Mathf.Lerp(oldVel.x,vel.x,goTime)*Time.deltaTime,vel.y*Time.deltaTime,0));
		// With nothing at all below the body, the enemy is treated as having left the level and is
		// removed.
		if (Physics.Raycast(transform.position,-transform.up,out hit)==false) {
			if (bossBar != null) {
				Destroy(bossBar);
			}
			music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}

	void OnTriggerStay(Collider other) {
		if (isDazed==false) {
			if (other.tag == "Player" || other.tag == "invisible") {
				// Contact deals 1 damage at most once per second and never while dazed; blood
				// appears midway between the two bodies.
				if (canDamage==true) {
					canDamage = false;
					other.BroadcastMessage("OnDamage",1,SendMessageOptions.DontRequireReceiver);
					Vector3 loc;
					loc = (transform.position+other.transform.position)/2;
					Instantiate(blood,loc,Quaternion.Euler(0,0,0));
					StartCoroutine(resetDamage());
				}
			}
		}
	}

	IEnumerator resetDamage() {
		yield return new WaitForSeconds(1.0f);
		canDamage = true;
	}

	void takeHealth(int amount) {
		// Damage lands only while dazed and at most once per 0.2 seconds.
		if (isDazed==true && canHurt==true) {
			canHurt = false;
			health = health-amount;
			bossBar.BroadcastMessage("updateHealth",health,SendMessageOptions.DontRequireReceiver);
			if (health <= 0) {
				Instantiate(deathAnimation,transform.position,Quaternion.Euler(0,0,0));
				if (reward.Length > 0) {
					int i;
					for (i=0; i < reward.Length; i++) {
						// Each reward is launched with a random velocity of -14 to 14 sideways and
						// 10 to 22 upward, so each reward prefab needs a Rigidbody.
						Vector3 randomVel = new Vector3(Random.Range(-14f,14f),Random.Range(10f,22f),0);
						GameObject rewardObj = (GameObject)Instantiate(reward[i],transform.position,Quaternion.Euler(0,0,0));
						rewardObj.transform.GetComponent<Rigidbody>().velocity = randomVel;
					}
				}
				bossBar.BroadcastMessage("deleteBar",SendMessageOptions.DontRequireReceiver);
				music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
				Destroy(gameObject);
			}
			StartCoroutine(materialChange());
			// doHide is handled by turtleBossAnimator when that script sits on this object or a
			// child.
			BroadcastMessage("doHide",SendMessageOptions.DontRequireReceiver);
			StartCoroutine(resetHurt());
		}
	}

	IEnumerator resetHurt() {
		yield return new WaitForSeconds(0.2f);
		canHurt = true;
	}
		
	IEnumerator materialChange() {
		GetComponent<Renderer>().material = hurtMaterial;
		yield return new WaitForSeconds(0.1f);
		GetComponent<Renderer>().material = origMaterial;
	}

	void newTarget(GameObject other) {
		if (other != target) {
			if (other.tag == "Player" || other.tag == "invisible") {
				if (bossBar == null) {
					bossBar = (GameObject)Instantiate(healthBar,new Vector3(0.5f,0.95f,0),Quaternion.Euler(0,0,0));
					bossBar.BroadcastMessage("getBossHealth",health,SendMessageOptions.DontRequireReceiver);
					music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
				}
				target = other;
				isAggro = true;
				isWalking = true;
			}
		}
	}

	IEnumerator stalactiteHit() {
		isDazed = true;
		if (hurtSound != null) {
			GetComponent<AudioSource>().PlayOneShot(hurtSound);
		}
		BroadcastMessage("gotDazed",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.15f);
		// After a 0.15 second delay the camera named here shakes and the head becomes hittable:
		// headCollider turns on and headTrigger moves. Both are undone when the 4 second daze
		// ends.
		GameObject cam = GameObject.Find("001 - Camera");
		cam.BroadcastMessage("startShaking",0.5f,SendMessageOptions.DontRequireReceiver);
		starParticle.SetActive(true);
		headCollider.GetComponent<Collider>().enabled = true;
		headTrigger.transform.localPosition = new Vector3(0.405f,-0.35f,0);
		yield return new WaitForSeconds(3.85f);
		headCollider.GetComponent<Collider>().enabled = false;
		headTrigger.transform.localPosition = new Vector3(0.055f,0.24f,0);
		starParticle.SetActive(false);
		isDazed = false;
		goingLeft = false;
		goingRight = false;
	}
	
	IEnumerator setupAttack() {
		if (target != null) {
			isWalking = false;
			if (target.transform.position.x < transform.position.x) {
				goingLeft = true;
				goingRight = false;
			}
			else {
				goingRight = true;
				goingLeft = false;
			}
			// The lunge starts at 12 toward the target and eases back to the current speed over
			// half a second, because Lerp runs from oldVel to vel.
			if (goingLeft==true) {
				oldVel = new Vector3(-12,vel.y,0);
				vel = controller.velocity;
				goTime = 0;
			}
			if (goingRight==true) {
				oldVel = new Vector3(12,vel.y,0);
				vel = controller.velocity;
				goTime = 0;
			}
			BroadcastMessage("doAttack",SendMessageOptions.DontRequireReceiver);
			isAttacking = true;
			isWalking = false;
			// The bite collider is live for 0.25 seconds. Speed then eases to zero, and the enemy
			// rests 1.25 seconds before walking again.
			bite.GetComponent<Collider>().enabled = true;
			yield return new WaitForSeconds(0.25f);
			bite.GetComponent<Collider>().enabled = false;
			oldVel = controller.velocity;
			vel = new Vector3(0,vel.y,0);
			goTime = 0;
			yield return new WaitForSeconds(1.25f);
			isWalking = true;
			isAttacking = false;
			goingLeft = false;
			goingRight = false;
		}
	}
}
