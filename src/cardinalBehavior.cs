/*
 * Controls a companion bird that escorts the object named Player on the z = 0 plane. It flies to
 * stay 4 to 6 units above the player, lands when close and perches on nearby ground. A newTarget
 * message, if canAttack is set, makes it dive at that object. Each Enemy it touches spends one of
 * attackAmount and sends it back to the player. When attacks run out, or after 300 s with
 * tameBirds, it flies up and is destroyed 10 s later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cardinalBehavior : MonoBehaviour
{
	public float flightSpeed = 7;
	public float transitionSpeed = 1f;
	public bool canAttack;
	public bool tameBirds;
	
	public int attackAmount = 4;
	public AudioClip atkSound;

	private GameObject target;
	private GameObject playerTarget;
	private CharacterController controller;
	private bool withPlayer;
	private bool isFlying;
	private bool canSwitch;
	private bool perched = true;
	private float goTime;
	private float xScale;
	private Vector3 oldVel;
	private Vector3 newVel;
	private bool isAggro;
	private bool goingAway;
	private bool canDamage = true;
	
	private float tameCounter;
	private bool goingUp;

	void Start ()
	{
		xScale = transform.localScale.x;
		target = GameObject.Find("Player");
		playerTarget = target;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		// The object named Player must exist, and the bird never collides with it.
		Physics.IgnoreCollision(target.collider, collider);
	}

	void Update ()
	{
		if (tameBirds == true)
		{
			tameCounter += Time.deltaTime;
			// With tameBirds, after 300 seconds any remaining attacks are dropped and the bird
			// leaves.
			if (tameCounter > 300 && attackAmount > 0)
			{
				attackAmount = 0;
				withPlayer = false;
				target = null;
				isAggro = false;
				canAttack = false;
				goingAway = true;
			}
		}
		
		float dist = 0;
		float distX;
		int z = 0;
		Vector3 position = transform.position;
		transform.position = position = new Vector3(position.x, position.y, z);
		
		// The sprite faces its direction of motion by mirroring x scale, and faces the target
		// instead when it has no horizontal speed.
		if (controller.velocity.x < 0)
		{
			if (transform.localScale.x != -xScale) {
				transform.localScale = new Vector3(-xScale, transform.localScale.y, transform.localScale.z);
			}
		}
		if (controller.velocity.x > 0)
		{
			if (transform.localScale.x != xScale) {
				transform.localScale = new Vector3(xScale, transform.localScale.y, transform.localScale.z);	
			}
		}
		
		
		if (target != null)
		{
			if (controller.velocity.x == 0)
			{
				if (target.transform.position.x < transform.position.x) 
				{
					if (transform.localScale.x != -xScale) {
						transform.localScale = new Vector3(-xScale, transform.localScale.y, transform.localScale.z);
					}
				}
				if (target.transform.position.x > transform.position.x)
				{
					if (transform.localScale.x != xScale)
					{
						transform.localScale = new Vector3(xScale, transform.localScale.y, transform.localScale.z);
					}
				}
			}	
		}

		// Without a target it reverts to the player while attacks remain. With none left, target
		// stays null and dist stays 0, so escorting never resumes.
		if (target != null) dist = Vector3.Distance(transform.position, target.transform.position);
		else
		{
			if (attackAmount > 0)
			{
				target = playerTarget;
				withPlayer = true;
			}
		}

		if (dist < 7 && withPlayer == false && attackAmount > 0) withPlayer = true;
		
		if (withPlayer == true)
		{
			distX = transform.position.x - target.transform.position.x;
			if (distX < 0) distX *= -1;
			
			// More than 8 units away while grounded, it takes off toward the target's side at
			// flightSpeed, climbing at 8.
			if (dist > 8 && isFlying == false)
			{
				canSwitch = true;
				isFlying = true;
				perched = false;
				oldVel = controller.velocity;
				if (target.transform.position.x > transform.position.x) newVel = new Vector3(flightSpeed, 8f, 0);
				else newVel = new Vector3(-flightSpeed, 8, 0);
				goTime = 0;
			}
			
			if (isFlying == true)
			{
				// Between 4 and 6 units above the target it levels off, below 4 it climbs at 5,
				// and above 6 it descends at 5. The newVel.y checks stop the blend from restarting
				// every frame.
				if (transform.position.y > target.transform.position.y + 4)
				{
					if (transform.position.y < target.transform.position.y + 6 && newVel.y != 0)
					{
						goingUp = false;
						oldVel = controller.velocity;
						newVel = new Vector3(controller.velocity.x, 0, 0);
						goTime = 0;
					}
				}
				if (transform.position.y < target.transform.position.y + 4 && newVel.y != 5)
				{
					oldVel = controller.velocity;
					newVel = new Vector3(controller.velocity.x, 5, 0);
					goTime = 0;
				}
				if (transform.position.y > target.transform.position.y + 6 && newVel.y != -5)
				{
					goingUp = false;
					oldVel = controller.velocity;
					newVel = new Vector3(controller.velocity.x, -5, 0);
					goTime = 0;
				}
				
				// When the target is over 6 units away horizontally, a solid obstacle within 2
				// units ahead makes it climb. goingUp then forces y = 8 every frame until a
				// level-off or a descent clears it.
				if (target.transform.position.x > transform.position.x + 6)
				{
					RaycastHit hit = new RaycastHit();
					if (Physics.Raycast(transform.position, transform.right, out hit))
					{
						if (hit.distance < 2 && goingUp == false && hit.collider.isTrigger == false)
						{
							print("should be going up");
							goingUp = true;
							oldVel = controller.velocity;
							newVel.y = 8;
							goTime = 0;
						}
					}
				}
				
				if (target.transform.position.x < transform.position.x - 6)
				{
					RaycastHit hit = new RaycastHit();
					if (Physics.Raycast(transform.position, -transform.right, out hit))
					{
						if (hit.distance < 2 && goingUp == false  && hit.collider.isTrigger == false)
						{
							print("should be going up");
							goingUp = true;
							oldVel = controller.velocity;
							newVel.y = 8;
							goTime = 0;
						}
					}
				}
				
				// Far horizontal gaps re-aim it once, and canSwitch re-arms only after it closes
				// within 6 units.
				if (distX > 12 && canSwitch == true)
				{
					canSwitch = false;
					oldVel = controller.velocity;
					if (target.transform.position.x > transform.position.x) newVel = new Vector3(flightSpeed, controller.velocity.y, 0);
					else newVel = new Vector3(-flightSpeed, controller.velocity.y, 0);
					goTime = 0;
				}
				
				if (dist < 6)
				{
					if (canSwitch == false) canSwitch = true;
				}
				
				// When close horizontally, it stops flying and drops at 5 with half its horizontal
				// speed, so it lands.
				if (distX < 5)
				{
					isFlying = false;
					oldVel = controller.velocity;
					newVel.y = -5;
					newVel.x = controller.velocity.x / 2;
					goTime = 0;
				}
				
				if (distX > 7)
				{
					// The threshold is two thirds of flightSpeed, about 4.67 at the default 7.
					// newVel is replaced without restarting the blend.
					if (controller.velocity.x < flightSpeed / 3 * 2)
					{
						if (target.transform.position.x > transform.position.x) newVel = new Vector3(flightSpeed, controller.velocity.y, 0);
						else newVel = new Vector3(-flightSpeed, controller.velocity.y, 0);
					}
				}
			}
			else
			{
				RaycastHit hit = new RaycastHit();
				if (Physics.Raycast(transform.position, -transform.up, out hit))
				{
					// It perches only with vertical velocity exactly zero and ground under 1 unit
					// below, and goTime 1 stops it instantly.
					if (controller.velocity.y == 0 && perched == false && hit.distance < 1)
					{
						perched = true;
						oldVel = controller.velocity;
						newVel = Vector3.zero;
						goTime = 1;
					}
					
					if (hit.distance > 1)
					{
						perched = false;
						isFlying = true;
					}
				}
			}
		}
		
		if (isAggro == true)
		{
			// A player or invisible target ends the dive: the bird goes back to escorting if
			// attacks remain and leaves otherwise.
			if (target.tag == "Player" || target.tag == "invisible") 
			{
				if (attackAmount > 0) 
				{
					isAggro = false;
					withPlayer = true;
				}
				else
				{
					withPlayer = false;
					goingAway = true;
					canAttack = false;
				}
			}
			
			Vector3  direction = (target.transform.position - transform.position).normalized;
			// It dives straight at the target at 3.5×flightSpeed, which is 24.5 units/s at the
			// default.
			newVel = direction * (flightSpeed * 3.5f);
		}
		
		// The flag is cleared, so the climb and the 10 s destruction timer start only once.
		if (goingAway == true)
		{
			print("going away should happen");
			oldVel = controller.velocity;
			newVel = new Vector3(0, flightSpeed, 0);
			goTime = 0;
			goingAway = false;
			StartCoroutine(timedDeath());
		}
		
		if (goingUp == true) newVel.y = 8;
		
		// Lerp clamps goTime at 1, so at transitionSpeed 1 the blend from oldVel to newVel takes
		// one second.
		goTime += Time.deltaTime * transitionSpeed;
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, newVel * Time.deltaTime, goTime));
	}
	
	void newTarget(GameObject other)
	{
		if (canAttack == true && isAggro == false)
		{
			target = other;
			withPlayer = false;
			isAggro = true;
			if (atkSound != null) audio.PlayOneShot(atkSound);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Each Enemy touched costs one attack and sends enemyHit 10. The 0.5 s damage cooldown
		// restarts only while attacks remain.
		if (canAttack == true && canDamage == true && other.tag == "Enemy") 
		{
			other.BroadcastMessage("enemyHit", 10, SendMessageOptions.DontRequireReceiver);
			newVel = new Vector3(0, 0, 0);
			canDamage = false;
			isAggro = false;
			attackAmount --;
			if (attackAmount > 0) {
				target = playerTarget;
				withPlayer = true;
				StartCoroutine(resetDamage());
			}
			if (attackAmount <= 0)
			{
				withPlayer = false;
				goingAway = true;
				canAttack = false;
			}
		}

		// With tameBirds, every Enemy touched gets birdTame, whether or not it was attacked.
		if (tameBirds == true && other.tag == "Enemy") other.BroadcastMessage("birdTame", SendMessageOptions.DontRequireReceiver);
	}
	
	IEnumerator resetDamage()
	{
		yield return new WaitForSeconds(0.5f);
		canDamage = true;
	}
	
	IEnumerator timedDeath()
	{
		yield return new WaitForSeconds(10);
		Destroy(gameObject);
	}
}
