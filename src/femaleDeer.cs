/*
 * Drives a deer that wanders near its spawn point and halts when the player comes within 3 units.
 * Within 2 units it faces the player and, once 0.1 seconds have passed and the saved deerType is
 * nonzero, sends "increase" to the heart object; leaving that range sends "decrease". Every frame,
 * motion blends from oldVel toward vel as goTime grows, and gravity is added. The goLeft coroutine
 * sets goingLeft, which skips the patrol and love logic for three seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class femaleDeer : MonoBehaviour
{

	public femaleDeer()
	{
		this.walkSpeed = 3f;
		this.onPatrol = true;
		this.gravity = 1f;
		this.transSpeed = 2f;
		this.patrolCounter = 0.5f;
		this.canLove = true;
	}
	public bool startingDeer;
	public GameObject heart;
	private float walkSpeed;
	private CharacterController controller;
	private GameObject target;
	private bool onPatrol;
	private bool dir;
	private bool love;
	private float gravity;
	private float transSpeed;
	private float goTime;
	private float patrolCounter;
	private float loveCounter;
	private Vector3 oldVel;
	private Vector3 vel;
	private Vector3 origPos;
	private bool goingLeft;
	private bool canLove;
	private int saveNum;
	public virtual void Start()
	{
		// saveNum suffixes the PlayerPrefs keys, so each save slot keeps its own flags.
		this.saveNum = PlayerPrefs.GetInt("saveNum");
		this.target = GameObject.FindGameObjectWithTag("Player");
		this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
		this.origPos = transform.position;
		
		if(this.startingDeer)
		{
			Physics.IgnoreCollision(this.target.transform.collider, collider);
			
			// On the first run of a slot the flag is set; on later runs the starting deer removes
			// itself.
			if((PlayerPrefs.GetInt("isBeginning" + this.saveNum) == 1))
			{
				Destroy(gameObject);
			}
			else
			{
				PlayerPrefs.SetInt("isBeginning" + this.saveNum, 1);
			}
		}
	}
	public virtual void Update()
	{
		float dist = 0;
		int patrolMove = 0;
		int deerType = 0;
		
		// The sprite is flipped by the sign of the x velocity; a zero velocity leaves the scale as
		// it is.
		if((this.controller.velocity.x >= 0) == false)
		{
			if((transform.localScale.x != -2.5f))
			{
				Vector3 scale = transform.localScale;
				scale.x = -2.5f;
				transform.localScale = scale;
			}
		}
		if((this.controller.velocity.x <= 0) == false)
		{
			if((transform.localScale.x != 2.5f))
			{
				Vector3 scale = transform.localScale;
				scale.x = 2.5f;
				transform.localScale = scale;
			}
		}
		if((this.goingLeft == false))
		{
			if((this.target != null))
			{
				dist = Vector3.Distance(this.target.transform.position, transform.position);
			}
			Vector3 pos = transform.position;
			pos.z = 0.5f;
			transform.position = pos;
			
			if(this.onPatrol)
			{
				this.patrolCounter -= Time.deltaTime;
				
				// Once the counter drops below zero, a move is picked: Range(0,4) gives 0 to 3, so
				// 0 walks left, 1 walks right, and 2 or 3 idles for longer.
				if((this.patrolCounter >= 0) == false)
				{
					patrolMove = UnityEngine.Random.Range(0, 4);
					this.patrolCounter = UnityEngine.Random.Range(1f, 2f);
					
					// More than 10 units right of origPos forces a left walk, and more than 10
					// left forces a right walk, which keeps the patrol near its spawn.
					if(((transform.position.x - this.origPos.x) <= 10) == false)
					{
						patrolMove = 0;
					}
					
					if(((transform.position.x - this.origPos.x) >= -10) == false)
					{
						patrolMove = 1;
					}
					
					if((patrolMove == 0))
					{
						this.dir = false;
						this.oldVel = this.controller.velocity;
						this.vel = new Vector3(-4f, 0f, 0f);
						this.goTime = 0;
					}
					
					if((patrolMove == 1))
					{
						this.dir = true;
						this.oldVel = this.controller.velocity;
						this.vel = new Vector3(4f, 0f, 0f);
						this.goTime = 0;
					}
					
					if((patrolMove >= 2))
					{
						this.patrolCounter = UnityEngine.Random.Range(1.5f, 4f);
						this.oldVel = this.controller.velocity;
						this.vel = new Vector3(0f, 0f, 0f);
						this.goTime = 0;
					}
				}
			}
			
			if((this.target != null))
			{
				// Inside 3 units the deer stops once and patrol halts; beyond 3 units patrol
				// resumes. A distance of exactly 3 changes neither.
				if((dist >= 3f) == false)
				{
					if(this.onPatrol == true)
					{
						this.onPatrol = false;
						this.oldVel = this.controller.velocity;
						this.vel = new Vector3(0f, 0f, 0f);
						this.goTime = 0;
					}
				}
				
				if((dist <= 3f) == false)
				{
					if(this.onPatrol == false)
					{
						this.onPatrol = true;
					}
				}
			}
			if(((this.canLove != false) && (this.target != null) && (this.target.tag != "invisible")))
			{
				
				if((dist >= 2f) == false)
				{
					this.oldVel = this.controller.velocity;
					this.vel = new Vector3(0f, 0f, 0f);
					
					if((transform.position.x <= this.target.transform.position.x) == false)
					{
						Vector3 scale = transform.localScale;
						scale.x = -2.5f;
						transform.localScale = scale;
					}
					
					if((transform.position.x >= this.target.transform.position.x) == false)
					{
						Vector3 scale = transform.localScale;
						scale.x = 2.5f;
						transform.localScale = scale;
					}
					this.loveCounter += Time.deltaTime;
					
					// loveCounter must exceed 0.1 seconds, and the love flag ensures "increase" is
					// sent only once per approach.
					if(((this.loveCounter <= 0.1f) == false) && (this.love == false))
					{
						deerType = PlayerPrefs.GetInt("deerType" + this.saveNum);
						
						if((deerType != 0))
						{
							this.love = true;
							this.heart.SendMessage("increase", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				else
				{
					// Leaving the 2-unit range resets the timer and undoes any increase, so the
					// heart messages stay paired.
					this.loveCounter = 0;
					
					if(this.love != false)
					{
						this.love = false;
						this.heart.SendMessage("decrease", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
		
		if((this.controller.isGrounded == false))
		{
			// In the air, vel.y loses 50 times gravity per second; on the ground, a small downward
			// value keeps pressing into the floor.
			this.vel.y -= (this.gravity * 50) * (Time.deltaTime);
		}
		else
		{
			this.vel.y = -0.25f;
		}
		this.goTime += Time.deltaTime;
		
		// Lerp clamps goTime at 1, so each velocity change completes in one second; at goTime 0.5
		// the motion is halfway between oldVel and vel.
		this.controller.Move(Vector3.Lerp(this.oldVel * Time.deltaTime, this.vel * Time.deltaTime, this.goTime));
	}
	public virtual void newTarget(GameObject other)
	{
		// Targets tagged "invisible" still trigger the stop within 3 units, but the check on the
		// target's tag blocks love.
		if((other.tag == "Player") || (other.tag == "invisible"))
		{
			this.target = other;
		}
	}
	public virtual IEnumerator goLeft()
	{
		this.goingLeft = true;
		this.oldVel = this.controller.velocity;
		this.vel = new Vector3(-4f, 0f, 0f);
		this.goTime = 0;
		yield return new WaitForSeconds(3f);
		this.oldVel = this.controller.velocity;
		this.vel = new Vector3(0f, 0f, 0f);
		this.goTime = 0;
		this.goingLeft = false;
	}
	public virtual void alreadyUsed()
	{
		// Once canLove is false, the love block is skipped, so no further heart messages are sent.
		this.canLove = false;
	}
	public virtual void Main()
	{
	}
}
