/*
 * Controls a boss enemy on a 2D plane. newTarget gives it a player target, spawns a health bar and
 * starts boss music. Update then walks it toward the target and, every three seconds of aggro
 * within 12 units, starts a random dash or stomp. Horizontal speed eases from oldVel.x to vel.x as
 * goTime rises, so the attack and knockback coroutines set those three fields to shape motion over
 * time. Touching the player deals contact damage. Hits from gotHit or thornsHit lower health
 * behind a short invulnerability window and end in death with scattered rewards. Moving over 60
 * units from the target, or having no ground below, drops the fight.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class wolverineBehavior : MonoBehaviour
{
	public int health = 40;
	public float speed = 6f;
	public GameObject bite;
	public GameObject blood;
	public Material hurtMaterial;
	public GameObject deathAnimation;
	public GameObject healthBar;
	public AudioClip attackSound;
	public AudioClip hurtSound;
	public GameObject[] reward;
	private CharacterController controller;
	private GameObject target;
	private Material origMaterial;
	private bool isAggro;
	/// <summary>
	/// Target velocity; its y holds gravity and jump impulses and is applied directly, while x is
	/// only reached through the blend with oldVel.
	/// </summary>
	private Vector3 vel;
	private Vector3 oldVel;
	/// <summary>
	/// Blend factor for Mathf.Lerp, which clamps at 1; at transSpeed 0.75 a full blend takes about
	/// 1.33 s.
	/// </summary>
	private float goTime;
	private float origX;
	private bool isWalking;
	private bool isAttacking;
	private bool goingLeft;
	private bool goingRight;
	private bool canDamage = true;
	private bool canHurt = true;
	private GameObject bossBar;
	private float transSpeed = 0.75f;
	private bool isStomping;
	private bool canAttack;
	private float attackCounter;
	private bool canControl = true;
	private int origHealth;
	private RaycastHit hit;
	private GameObject music;
	void Start()
	{
		origHealth = health;
		origX = transform.localScale.x;
		if (origX <0)
		{
			origX*=-1;
		}
		origMaterial = this.renderer.material;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		music = GameObject.Find("Music");
	}
	
	void Update()
	{
		float dist = 0;
		Vector3 moveTemp = transform.position;
		// Pins z to 0 to keep the boss on the gameplay plane.
		moveTemp.z = 0;
		transform.position = moveTemp;
		if (!controller.isGrounded)
		{
		vel.y -= 50*Time.deltaTime;
		}
		else
		{
		// A small constant downward speed on the ground keeps the controller reporting grounded.
		vel.y = -3;
		}
		// Facing follows the actual controller velocity, and the sprite keeps its current scale
		// when velocity x is 0.
		if (controller.velocity.x <0)
		{
		Vector3 scaleTemp= transform.localScale;
		scaleTemp.x = -origX;
		transform.localScale= scaleTemp;
		}
		if (controller.velocity.x >0)
		{
		Vector3 scaleTemp= transform.localScale;
		scaleTemp.x = origX;
		transform.localScale= scaleTemp;
		}
		if (isAggro && target!=null && canControl)
		{
		attackCounter+=Time.deltaTime;
		// Attack cooldown: canAttack turns on every 3 s of aggro and is used up by the next
		// attack.
		if (attackCounter>3)
		{
		canAttack = true;
		attackCounter = 0;
		}
		dist = target.transform.position.x -transform.position.x;
		if (dist <0)
		{
		dist*=-1;
		}
		if (isWalking)
		{
		if (target.transform.position.x<transform.position.x)
		{
			if (!goingLeft)
			{
			goingLeft = true;
			goingRight = false;
			vel.x = -speed;
			oldVel =  controller.velocity;
			goTime = 0;
			
			}
		}
		else
		{
		if (!goingRight)
		{
		goingRight = true;
		goingLeft = false;
		vel.x = speed;
		oldVel = controller.velocity;
		goTime = 0;
		}
		}
		if (dist<12f)
	{
	if (!isAttacking)
	{
		if (canAttack)
		{
		canAttack = false;
		isAttacking = true;
		
		// The integer overload excludes the upper bound, so the result is 0 (dash) or 1 (stomp).
		int randValue = Random.Range(0,2);

		if (attackSound!=null)
		{
		audio.PlayOneShot(attackSound);
		}
		if (randValue ==0)
		{
        	    StartCoroutine(this.setupDash());
		}
		if (randValue == 1)
		{
		StartCoroutine(this.setupStomp());
		}
		}
	}
	}
	// Losing the target resets the fight fully, including restoring health and removing the boss
	// bar.
	if (dist>60 )
	{
	goingLeft = false;
	goingRight = false;
	vel.x = 0;
	isAggro = false;
	target = null;
	isAttacking = false;
	isStomping = false;
	health = origHealth;
	if (bossBar!=null)
	{
	Destroy(bossBar);
	}
	music.SendMessage("stopBossSong",SendMessageOptions.DontRequireReceiver);
	}
	}
	}
	else
	{
	// Turns off the bite collider whenever the boss has no target or is being knocked back.
	bite.collider.enabled = false;
	}
	goTime+=Time.deltaTime*transSpeed;
	controller.Move(new Vector3(Mathf.Lerp(oldVel.x,vel.x,goTime)*Time.deltaTime,vel.y*Time.deltaTime,0));
	if (isStomping)
	{
	// Starts the downward slam once the boss is within half a unit horizontally and above the
	// target during a stomp.
	if (dist < 0.5f && target.transform.position.y<transform.position.y)
	{
	StartCoroutine(this.stomp());
	}
	// Landing ends the stomp and shakes the gameplay camera for 0.5 s.
	if (controller.isGrounded)
	{
	isStomping = false;
	GameObject camTemp = GameObject.Find("001 - Camera");
	camTemp.BroadcastMessage("startShaking",0.5f,SendMessageOptions.DontRequireReceiver);

	}
	}
	// Finding no collider anywhere below means the boss has fallen out of the level, so it cleans
	// up its bar and music and destroys itself.
	if (Physics.Raycast(transform.position,-transform.up,out hit))
	{
	
	}
	else
	{
	if (bossBar!=null)
	{
	Destroy(bossBar);
	}
	music.SendMessage("stopBossSong",SendMessageOptions.DontRequireReceiver);
	Destroy(gameObject);
	}
	}
	
	void OnTriggerStay(Collider other)
	{
	if (other.tag == "Player" || other.tag == "invisible")
	{
		if (canDamage)
		{
		canDamage = false;
		// Contact damage is 1, or 3 while stomping, at most once per second through canDamage and
		// resetDamage.
		if (!isStomping)
		{
		other.BroadcastMessage("OnDamage",1,SendMessageOptions.DontRequireReceiver);
		}
		else
		{
		other.BroadcastMessage("OnDamage",3,SendMessageOptions.DontRequireReceiver);
		}
		if (isAttacking)
		{
		if (other.transform.position.x<transform.position.x)
		{
		other.SendMessage("knockbackLeft",SendMessageOptions.DontRequireReceiver);
		}
		else
		{
		other.SendMessage("knockbackRight",SendMessageOptions.DontRequireReceiver);
		
		}
			// Cuts momentum after a hit: a velocity x of 13.5 gives oldVel.x 6.75, and with goTime
			// 0.5 the blend toward 0 gives 3.375 at once.
			oldVel = new Vector3(controller.velocity.x/2,controller.velocity.y,0);
			vel = new Vector3(0,vel.y,0);
			goTime = 0.5f;
		}
		Vector3 bloodPos;
		// Blood spawns at the midpoint between the boss and the player.
		bloodPos = (transform.position+other.transform.position)/2;
		Instantiate(blood,bloodPos,Quaternion.Euler(0,0,0));
		StartCoroutine(this.resetDamage());
		}
	}
	}
	
	IEnumerator resetDamage()
	{
	yield return new WaitForSeconds(1);
	canDamage = true;
	}
	
	void gotHit(int amount)
	{
	if (canHurt)
	{
	if (hurtSound!=null)
	{
	audio.PlayOneShot(hurtSound);
	}
	canHurt = false;
	// Each accepted hit removes one point, and the 0.2 s resetHurt window ignores further hits.
	health-=1;
	bossBar.BroadcastMessage("updateHealth",health,SendMessageOptions.DontRequireReceiver);
	if (health<=0)
	{
	Instantiate(deathAnimation,transform.position,Quaternion.Euler(0,0,0));
	if (reward.Length>0)
	{
	for (int i = 0; i<reward.Length;i++)
	{
	// Each reward is flung with a random horizontal speed of -14 to 14 and an upward speed of 10
	// to 22.
	Vector3 randomVel = new Vector3(Random.Range(-14f,14f),Random.Range(10f,22f),0);
	GameObject rewardObj = (GameObject)Instantiate(reward[i],transform.position,Quaternion.Euler(0,0,0));
	rewardObj.transform.rigidbody.velocity = randomVel;
	}
	}
	bossBar.BroadcastMessage("deleteBar",SendMessageOptions.DontRequireReceiver);
	music.SendMessage("stopBossSong",SendMessageOptions.DontRequireReceiver);
	Destroy(gameObject);
	}
	StartCoroutine(this.materialChange());
	BroadcastMessage("doHide",SendMessageOptions.DontRequireReceiver);
	StartCoroutine(this.resetHurt());
	}
	}
	
	void thornsHit(int amount)
	{
	if (canHurt)
	{
	canHurt = false;
	// Same flow as gotHit, but removes the given amount.
	health-=amount;
	bossBar.BroadcastMessage("updateHealth",health,SendMessageOptions.DontRequireReceiver);
	if (health<=0)
	{
	Instantiate(deathAnimation,transform.position,Quaternion.Euler(0,0,0));
	if (reward.Length>0)
	{
	for (int i = 0; i<reward.Length;i++)
	{
	Vector3 randomVel = new Vector3(Random.Range(-14f,14f),Random.Range(10f,22f),0);
	GameObject rewardObj = (GameObject)Instantiate(reward[i],transform.position,Quaternion.Euler(0,0,0));
	rewardObj.transform.rigidbody.velocity = randomVel;
	}
	}
	bossBar.BroadcastMessage("deleteBar",SendMessageOptions.DontRequireReceiver);
	music.SendMessage("stopBossSong",SendMessageOptions.DontRequireReceiver);
	Destroy(gameObject);
	}
	StartCoroutine(this.materialChange());
	transform.BroadcastMessage("doHide",SendMessageOptions.DontRequireReceiver);
	StartCoroutine(this.resetHurt());
	}
	}
	
	IEnumerator resetHurt()
	{
	yield return new WaitForSeconds(0.2f);
	canHurt = true;
	}
	IEnumerator materialChange()
	{
	this.renderer.material = hurtMaterial;
	yield return new WaitForSeconds(0.1f);
	this.renderer.material = origMaterial;
	}
	void newTarget(GameObject other)
	{
	if (other!=target )
	{
	if (other.tag == "Player" || other.tag == "invisible")
	{
	if (bossBar == null)
	{
	// A bar is created only if none exists, so switching targets mid-fight keeps the current bar.
	bossBar = (GameObject)Instantiate(healthBar,new Vector3(0.5f,0.95f,0),Quaternion.Euler(0,0,0));
	bossBar.BroadcastMessage("getBossHealth",health,SendMessageOptions.DontRequireReceiver);
	music.SendMessage("startBossSong",SendMessageOptions.DontRequireReceiver);
	}
	target=other;
	isAggro = true;
	isWalking = true;
	}
	}
	}
	IEnumerator setupDash()
	{
	if (target!=null)
	{
	isWalking = false;
	if (target.transform.position.x<transform.position.x)
	{
		goingLeft = true;
		goingRight = false;
	}
	else
	{
	goingRight = true;
	goingLeft = false;
	}
	if (goingLeft)
	{
	vel.y = 6;
	// Dash: a small hop with horizontal speed starting at 2.25 times speed and easing to 0, with
	// the bite collider live for the first 0.25 s.
	oldVel = new Vector3(-speed*2.25f,vel.y,0);
	vel = new Vector3(0,vel.y,0);
	goTime = 0;
	}
	if (goingRight)
	{
	vel.y = 6;
	oldVel = new Vector3(speed*2.25f,vel.y,0);
	vel = new Vector3(0,vel.y,0);
	goTime = 0;
	}
	BroadcastMessage("doDash",SendMessageOptions.DontRequireReceiver);
	isAttacking = true;
	isWalking = false;
	bite.collider.enabled = true;
	transSpeed = 0.75f;
	yield return new WaitForSeconds (0.25f);
	bite.collider.enabled = false;
	yield return new WaitForSeconds (0.75f);
	// After 1 s the boss eases from its current velocity to a stop, then resumes walking 0.75 s
	// later.
	oldVel = controller.velocity;
	vel = new Vector3(0,vel.y,0);
	goTime = 0;
	yield return new WaitForSeconds(0.75f);
	isWalking = true;
	isAttacking = false;
	goingLeft = false;
	goingRight = false;
	}
	}
	IEnumerator setupStomp()
	{
	isAttacking = false;
	if (target!=null)
	{
	isWalking = false;
	if (target.transform.position.x<transform.position.x)
	{
		goingLeft = true;
		goingRight = false;
	}
	else
	{
	goingRight = true;
	goingLeft = false;
	}
	if (goingLeft)
	{
	// Stomp: a high jump with transSpeed 0 so goTime stays at 0, which holds horizontal speed at
	// twice speed while airborne.
	vel.y = 30;
	oldVel = new Vector3(-speed*2,vel.y,0);
	vel = new Vector3(0,vel.y,0);
	goTime = 0;
	}
	if (goingRight)
	{
	vel.y = 30;
	oldVel = new Vector3(speed*2,vel.y,0);
	vel = new Vector3(0,vel.y,0);
	goTime = 0;
	}
	BroadcastMessage("doStomp",SendMessageOptions.DontRequireReceiver);
	isStomping = true;
	isWalking = false;
	// Restored after 1 s, after which the boss eases to a halt from its current velocity.
	transSpeed = 0f;
	yield return new WaitForSeconds (1);
	transSpeed = 0.75f;
	oldVel = controller.velocity;
	vel = new Vector3(0,vel.y,0);
	goTime = 0;
	yield return new WaitForSeconds(0.75f);
	isWalking = true;
	isStomping = false;
	goingLeft = false;
	goingRight = false;
	}
	}
	IEnumerator stomp()
	{
	oldVel = new Vector3(0,0,0);
	vel = new Vector3(0,0,0);
	yield return new WaitForSeconds (0.1f);
	vel =  new Vector3(0,-30,0);
	// goTime 1 makes the blend use vel.x, which is 0, so the slam is straight down at 30 units per
	// second.
	goTime = 1;
	}
	IEnumerator knockbackLeft()
	{
	// Suspends AI control for 0.75 s while the boss is pushed 10 units per second sideways with an
	// upward hop, slowing to a stop.
	canControl = false;
	isStomping = false;
	isAttacking = false;
	vel.y = 6;
	oldVel = new Vector3(-10,vel.y,0);
	vel = new Vector3(0,vel.y,0);
	goTime = 0;
	yield return new WaitForSeconds(0.75f);
	transSpeed = 4;
	canControl = true;
	}
	IEnumerator knockbackRight()
	{
	canControl = false;
	isStomping = false;
	isAttacking = false;
	vel.y = 6;
	oldVel = new Vector3(10,vel.y,0);
	vel = new Vector3(0,vel.y,0);
	goTime = 0;
	yield return new WaitForSeconds(0.75f);
	canControl = true;
	}
}
