/*
 * Moves a boss eagle using flags that choose its direction each frame. Before babiesDied runs, it
 * dives at the object passed to getPlayer. It carries a player it touches to nestPointOne and then
 * nestPointTwo, drops them, and flies back to its start. After babiesDied it alternates between
 * hovering at attackPoint and diving at the target, and only then can gotHit hurt it. Each change
 * of direction resets oldVel and goTime, so Update blends the old velocity into the new one
 * instead of snapping.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class eagleBehavior : MonoBehaviour {

	public Transform nestPointOne;
	public Transform nestPointTwo;
	public float speed = 12;
	public AudioClip eagleSound;
	public int health = 20;
	public Material hurtMaterial;
	public GameObject rewardItem;
	public GameObject deathAnim;
	public GameObject healthBar;
	/// <summary>
	/// Each arrival clears one of these carry flags and sets the next, so the sequence runs grab,
	/// first nest point, second nest point, home.
	/// </summary>
	private bool grabbingPlayer;
	private bool havePlayerOne;
	private bool havePlayerTwo;
	private bool goHome;
	private GameObject target;
	private CharacterController controller;
	private Vector3 origPos;
	private float origX;
	private Vector3 vel;
	private Vector3 oldVel;
	private float goTime;
	/// <summary>
	/// goTime reaches 1 at transSpeed per second, so a turn takes 1/transSpeed seconds: 4 gives a
	/// quarter second after a grab, and 1 gives a full second.
	/// </summary>
	private float transSpeed = 1.5f;
	private bool babiesGone;
	private bool isAttacking;
	private float attackCounter;
	private bool switchDir;
	private Vector3 attackPoint;
	private Material origMaterial;
	private bool canHurt;
	private bool isDead;
	private RaycastHit hit;
	private GameObject bossBar;
	private GameObject music;

	// Use this for initialization
	void Start () {
		origPos = transform.position;
		origX = transform.localScale.x;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		origMaterial = renderer.material;
		music = GameObject.Find("Music");
	}
	
	// Update is called once per frame
	void Update () {
		// Rotate depending on direction
		if (controller.velocity.x > 0.5f) {
			Vector3 scale = transform.localScale;
			scale.x = origX;
			transform.localScale = scale;
		}
		if (controller.velocity.x < 0.5f) {
			Vector3 scale = transform.localScale;
			scale.x = -origX;
			transform.localScale = scale;
		}
		
		// Move normally
		if (!isDead) {
			if (!babiesGone) {
				if (grabbingPlayer) {
					vel = (target.transform.position - transform.position).normalized;
				}
				if (havePlayerOne) {
					vel = (nestPointOne.position - transform.position).normalized;
					float dist = Vector3.Distance(nestPointOne.transform.position, transform.position);
					// Arrival means within 0.33 units. updateOldVel restarts the blend from the
					// current velocity toward the second nest point.
					if (dist < 0.33f) {
						transSpeed = 1f;
						updateOldVel();
						havePlayerOne = false;
						havePlayerTwo = true;
						
					}
				}
				if (havePlayerTwo) {
					vel = (nestPointTwo.position - transform.position).normalized;
					float dist = Vector3.Distance(nestPointTwo.transform.position, transform.position);
					if (dist < 0.33f) {
						transSpeed = 1f;
						// Unparenting releases the player that OnTriggerEnter attached to the
						// eagle.
						target.transform.parent = null;
						target.BroadcastMessage("eagleLetGo", SendMessageOptions.DontRequireReceiver);
						updateOldVel();
						havePlayerTwo = false;
						goHome = true;
						audio.PlayOneShot(eagleSound);
					}
				}
				if (goHome) {
					vel = (origPos - transform.position).normalized;
					float dist = Vector3.Distance(origPos, transform.position);
					if (dist < 0.33f) {
						// Zeroing both velocities with goTime at 1 makes every move zero, so the
						// eagle waits at its start until the next grab.
						oldVel = new Vector3(0,0,0);
						vel = new Vector3(0,0,0);
						goTime = 1f;
						goHome = false;
					}
				}
			} else {
				if (isAttacking) {
					vel = (target.transform.position - transform.position).normalized;
				} else {
					vel = (attackPoint - transform.position).normalized;
					// attackCounter starts at 1 after babiesDied and at 0 after resetAttack. At
					// 3.5 the hover point shifts once by up to 20 units sideways, guarded by
					// switchDir. At 5.5 the eagle dives, which is 4.5 seconds after babiesDied.
					attackCounter += Time.deltaTime;
					if (attackCounter > 3.5f) {
						if (!switchDir) {
							switchDir = true;
							goTime = 0;
							oldVel = controller.velocity;
							attackPoint.x += Random.Range(-20f, 20f);
						}
					}
					if (attackCounter > 5.5f) {
						attackCounter = 0;
						isAttacking = true;
					}
				}
				
			}
		}
			
		//Move smoothly
		goTime += Time.deltaTime * transSpeed;
		// Lerp clamps goTime to 0..1, so past 1 the step is vel*speed per second, for example 12
		// units per second. At goTime 0.5 it is half of each.
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime * speed, goTime));
		
		// Destroy if out of screen
		if (Physics.Raycast(transform.position, -transform.up, out hit)) {
			
		} else {
			// Destroy bar
			if (bossBar != null) Destroy(bossBar);
			music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Sent by eagleGrabTrigger and ignored after babiesDied. Clearing every carry flag lets a grab
	/// restart from any stage.
	/// </summary>
	void getPlayer(GameObject other) {
		if (!babiesGone) {
			target = other;
			grabbingPlayer = true;
			goHome = false;
			havePlayerOne = false;
			havePlayerTwo = false;
			updateOldVel();
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (grabbingPlayer) {
			if (other.tag == "Player" || other.tag == "invisible") {
				audio.PlayOneShot(eagleSound);
				other.BroadcastMessage("grabbedByEagle", SendMessageOptions.DontRequireReceiver);
				// Parenting makes the player move with the eagle, and the local offset holds it
				// below the body. With oldVel zero and transSpeed 4, the eagle reaches full speed
				// toward nestPointOne in a quarter second.
				target.transform.parent = transform;
				oldVel = new Vector3(0,0,0);
				goTime = 0;
				transSpeed = 4f;
				target.transform.localPosition = new Vector3(-0.1f, -0.175f, 0);
				havePlayerOne = true;
				grabbingPlayer = false;
			}
		}
		if (isAttacking) {
			if (other.tag == "Player" || other.tag == "invisible") {
				resetAttack(true);
			}
		}
	}
	
	/// <summary>
	/// Ends a dive and picks a new hover point 25 units above the target and up to 20 units to
	/// either side. It reads target, so getPlayer or newTarget must have set it.
	/// </summary>
	void resetAttack(bool attacked) {
		if (!isDead) {
			audio.PlayOneShot(eagleSound);
			if (attacked) target.BroadcastMessage("OnDamage", 3, SendMessageOptions.DontRequireReceiver);
			isAttacking = false;
			attackCounter = 0;
			goTime = 0;
			oldVel = controller.velocity;
			switchDir = false;
			attackPoint = new Vector3(target.transform.position.x + Random.Range(-20f, 20f), target.transform.position.y + 25, 0);
		}
	}
	
	/// <summary>
	/// canHurt stays false until babiesDied, and resetHurt restores it after 0.25 s, so closer hits
	/// are ignored. Each accepted hit also cancels the current dive.
	/// </summary>
	void gotHit(int amount) {
		if (canHurt && !isDead) {
			canHurt = false;
			health -= amount;
			resetAttack(false);
			bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
			if (health <= 0) {
				bossBar.BroadcastMessage("deleteBar", SendMessageOptions.DontRequireReceiver);
				music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
				isDead = true;
				StartCoroutine(deathAnimation());
			}
			StartCoroutine(resetHurt());
		}
	}
	
	/// <summary>
	/// The eagle drifts up at 0.1 times speed while toggling materials 20 times, with waits of
	/// 0.6/(i+1): 0.6 s, then 0.3 s, then 0.2 s. The flashing therefore speeds up until the reward
	/// and death effect spawn.
	/// </summary>
	IEnumerator deathAnimation() {
		oldVel = new Vector3(0,0,0);
		vel = new Vector3(0,0.1f,0);
		goTime = 1f;
		for (int i = 0; i < 20; i++) {
			if (renderer.material != origMaterial) {
				renderer.material = origMaterial;
			} else {
				renderer.material = hurtMaterial;
			}
			yield return new WaitForSeconds(0.6f / (i+1));
		}
		Instantiate(rewardItem, transform.position, Quaternion.Euler(0,0,0));
		Instantiate(deathAnim, transform.position, Quaternion.Euler(0,0,0));
		Destroy(gameObject);
	}
	
	IEnumerator resetHurt() {
		renderer.material = hurtMaterial;
		yield return new WaitForSeconds(0.25f);
		renderer.material = origMaterial;
		canHurt = true;
	}
	
	void updateOldVel() {
		oldVel = controller.velocity;
		goTime = 0;
	}
	
	/// <summary>
	/// Spawns the boss bar and starts the boss song only while no bar exists yet.
	/// </summary>
	void newTarget(GameObject other) {
		if (!babiesGone) {
			target = other;
			if (bossBar == null) {
				bossBar = (GameObject)Instantiate(healthBar, new Vector3(0.5f,0.95f,0), Quaternion.Euler(0,0,0));
				bossBar.BroadcastMessage("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
				music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Enables attack mode with a higher speed, a first hover point 30 units above, and
	/// vulnerability. The cry plays after one second.
	/// </summary>
	IEnumerator babiesDied() {
		babiesGone = true;
		speed = 16f;
		transSpeed = 1.5f;
		attackCounter = 1f;
		goTime = 0;
		attackPoint = transform.position + new Vector3(0,30,0);
		oldVel = controller.velocity;
		canHurt = true;
		yield return new WaitForSeconds(1f);
		audio.PlayOneShot(eagleSound);
	}
}
