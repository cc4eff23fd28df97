/*
 * Drives a boss enemy that stays on the z = 0 plane, falls under its own gravity and flips its x
 * scale to face the way it moves. Once newTarget hands it a target, Update walks it toward that
 * target, and anything entering its trigger starts the setupAttack lunge. The isWalking, isHiding
 * and isAttacking flags are shared between Update and the coroutines, and they decide which of
 * them may change the velocities. newTarget must run before takeHealth, because takeHealth uses
 * the health bar that newTarget creates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]

public class turtleBossBehavior : MonoBehaviour
{
	public int health = 40;
	public float speed = 6f;
	
	public GameObject bite;
	public GameObject blood;
	public Material hurtMaterial;
	public GameObject deathAnimation;
	public GameObject healthBar;
	public GameObject reward;
	
	private CharacterController controller;
	private GameObject target;
	private Material origMaterial;
	private bool isAggro;
	private Vector3 vel;
	private Vector3 oldVel;
	private float goTime;
	/// <summary>
	/// Magnitude of the x scale; mirroring only flips its sign, so a prefab set up already flipped
	/// still ends up with the right size.
	/// </summary>
	private float origX;
	
	private bool isWalking;
	private bool isHiding;
	private bool isAttacking;
	private bool goingLeft;
	private bool goingRight;
	
	private bool canDamage = true;
	
	private GameObject bossBar;
	private RaycastHit hit;
	private int origHealth;
	
	private GameObject music;
	
	public void Start()
	{
		origHealth = health;
		
		origX = transform.localScale.x;
		if(origX < 0)
			origX *= -1;
		
		origMaterial = renderer.material;
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		
		music = GameObject.Find("Music");
	}
	public void Update () 
	{
		float dist;
		
		// Move ourselves
		Vector3 position = transform.position;
		// Pins the boss to the 2D plane before any movement is computed.
		position.z = 0;
		transform.position = position;
		
		// Gravity is 50 units per second squared in the air; on the ground a steady -3 keeps the
		// controller pressed into the floor.
		if(!controller.isGrounded)
			vel.y -= 50 * Time.deltaTime;
		else
			vel.y = -3;
		
		// Mirror ourselves
		if(controller.velocity.x < 0)
		{
			Vector3 leftScale = transform.localScale;
			leftScale.x = -origX;
			transform.localScale = leftScale;
		}
		
		if(controller.velocity.x > 0)
		{
			Vector3 rightScale = transform.localScale;
			rightScale.x = origX;
			transform.localScale = rightScale;
		}
		
		// Zeroing both ends of the Lerp keeps the boss still for the whole hide.
		if(isHiding)
		{
			vel = new Vector3(0,0,0);
			oldVel = new Vector3(0,0,0);
		}
		
		if(isAggro)
		{
			dist = target.transform.position.x - transform.position.x;
			if(dist < 0)
				dist *= -1;
			
			if(isWalking)
			{
				if(target.transform.position.x < transform.position.x)
				{
					// The ramp restarts only when the direction changes, because the flag blocks
					// this block on every later frame.
					if(!goingLeft)
					{
						goingLeft = true;
						goingRight = false;
						vel.x = -speed;
						oldVel = controller.velocity;
						goTime = 0;
					}
				}
				else
				{
					if(!goingRight)
					{
						goingRight = true;
						goingLeft = false;
						vel.x = speed;
						oldVel = controller.velocity;
						goTime = 0;
					}
				}
				
				// Deal with going too close
				if(dist < 4.5f)
				{
					goingLeft = true;
					goingRight = true;
					vel.x = 0;
					oldVel = controller.velocity;
					goTime = 0.5f;
				}
				
				// Both flags true is used as the stopped state; clearing them lets the next frame
				// pick a direction again.
				if(dist > 4.5f && goingLeft && goingRight)
				{
					goingLeft = false;
					goingRight = false;
				}
				
				// Deal with getting too far away
				if(dist > 60)
				{
					goingLeft = false;
					goingRight = false;
					
					isAggro = false;
					target = null;
					
					isAttacking = false;
					isHiding = false;
					
					health = origHealth;
					
					if(bossBar)
						Destroy(bossBar);
					
					music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		// goTime grows by 2 per second, so the Lerp finishes in 0.5 s; for example at 0.25 s the x
		// speed is halfway between oldVel.x and vel.x.
		goTime += Time.deltaTime * 2;
		
		controller.Move(
			new Vector3(Mathf.Lerp(oldVel.x, vel.x, goTime) * Time.deltaTime, 
					vel.y * Time.deltaTime, 
					0));
		
		// Deal with edges
		if(!Physics.Raycast(transform.position, -transform.up, out hit))
		{
			if(bossBar)
				Destroy(bossBar);
			
			music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
			
			Destroy(gameObject);
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{
		// Any collider entering the trigger starts a lunge, but only while the boss has a target
		// and is neither hiding nor attacking.
		if(!isHiding && !isAttacking && target)
		{
			StartCoroutine(setupAttack());
		}
	}
	
	public void OnTriggerStay(Collider other)
	{
		if(other.tag == "Player" || other.tag == "invisible")
		{
			// canDamage limits contact damage to one hit per 0.5 s, and resetDamage turns it back
			// on.
			if(canDamage)
			{
				canDamage = false;
				
				other.BroadcastMessage("OnDamage", 1, SendMessageOptions.DontRequireReceiver);
				
				Vector3 middle;
				middle = (transform.position + other.transform.position) / 2;
				Instantiate(blood, middle, Quaternion.Euler(0,0,0));
				
				StartCoroutine(resetDamage());
			}
		}
	}
	
	public IEnumerator resetDamage()
	{
		yield return new WaitForSeconds(0.5f);
		canDamage = true;
	}
	
	public IEnumerator takeHealth(int amount)
	{
		// Hits while hiding are ignored. After a hit the boss hides for 1.7 s and then
		// counterattacks.
		if(!isHiding)
		{
			health -= amount;
			
			bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
		
			if(health <= 0)
			{
				bossBar.BroadcastMessage("deleteBar", SendMessageOptions.DontRequireReceiver);
				
				Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0));
				Instantiate(reward, transform.position, Quaternion.Euler(0,0,0));
				
				music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
				
				Destroy(gameObject);
			}
			
			StartCoroutine(materialChange());
			
			BroadcastMessage("doHide", SendMessageOptions.DontRequireReceiver);
			
			isHiding = true;
			isWalking = false;
			isAttacking = false;
			
			oldVel = new Vector3(0,0,0);
			vel = new Vector3(0,0,0);
			
			yield return new WaitForSeconds(1.7f);
			
			isWalking = true;
			isHiding = false;
			
			StartCoroutine(setupAttack());
		}
	}
	
	public IEnumerator materialChange()
	{
		renderer.material = hurtMaterial;
		
		yield return new WaitForSeconds(0.05f);
		
		renderer.material = origMaterial;
	}
	
	public void newTarget(GameObject other)
	{
		if(other != target)
		{
			target = other;
			
			// Only the first target creates the bar and starts the boss song; a new target later
			// just takes over the chase.
			if(!bossBar)
			{
				bossBar = Instantiate(healthBar, new Vector3(0.5f, 0.95f, 0), Quaternion.Euler(0,0,0)) as GameObject;
				bossBar.BroadcastMessage("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
				
				music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
			}
			
			isAggro = true;
			isWalking = true;
		}
	}
	
	public IEnumerator setupAttack()
	{
		// The lunge sets oldVel to 12 toward the target and vel to the current velocity, then
		// ramps between them over 0.5 s. The bite collider is live for 0.5 s, then the boss
		// recovers for 0.75 s, so one attack lasts 1.25 s.
		if(target && !isHiding && !isAttacking)
		{
			if(target.transform.position.x < transform.position.x)
			{
				goingLeft = true;
				goingRight = false;
			}
			else
			{
				goingRight = true;
				goingLeft = false;
			}
			
			if(goingLeft)
			{
				oldVel = new Vector3(-12, vel.y, 0);
				vel = controller.velocity;
				goTime = 0;
			}
			
			if(goingRight)
			{
				oldVel = new Vector3(12, vel.y, 0);
				vel = controller.velocity;
				goTime = 0;
			}
			
			BroadcastMessage("doAttack", SendMessageOptions.DontRequireReceiver);
			
			isAttacking = true;
			isWalking = false;
			
			bite.collider.enabled = true;
			
			yield return new WaitForSeconds(0.5f);
			
			bite.collider.enabled = false;
			
			yield return new WaitForSeconds(0.75f);
			
			isWalking = true;
			isAttacking = false;
			
			goingLeft = false;
			goingRight = false;
		}
	}
}
