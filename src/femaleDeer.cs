using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class femaleDeer : MonoBehaviour
{

	public femaleDeer() //Constructor 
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
	private bool lavender;
	private bool canLove;
	private int saveNum;
	/// <summary>
	/// A starting deer lives only once per save slot. The first run sets isBeginning for that slot,
	/// and any later load destroys her.
	/// </summary>
	public virtual void Start()
	{
		this.saveNum = PlayerPrefs.GetInt("saveNum");
		this.target = GameObject.FindGameObjectWithTag("Player");
		this.controller = ((UnityEngine.CharacterController)(this.GetComponent(typeof(UnityEngine.CharacterController))));
		this.origPos = ((UnityEngine.Component)(this)).transform.position;
		
		if(this.startingDeer)
		{
			Physics.IgnoreCollision(((UnityEngine.Component)(this.target.transform)).collider, ((UnityEngine.Component)(this)).collider);
			
			if((PlayerPrefs.GetInt(RuntimeServices.op_Addition("isBeginning", RuntimeServices.Coerce(this.saveNum, typeof(object)))) == 1))
			{
				UnityEngine.Object.Destroy(((UnityEngine.Object)(((UnityEngine.Component)(this)).gameObject)));
			}
			else
			{
				PlayerPrefs.SetInt(RuntimeServices.op_Addition("isBeginning", RuntimeServices.Coerce(this.saveNum, typeof(object))), 1);
			}
		}
	}
	public virtual void Update()
	{
		float num = 0;
		int num2 = 0;
		int num3 = 0;
		float num4 = 0;
		Vector3 vector = Vector3.zero;
		float num5 = 0;
		Vector3 vector2 = Vector3.zero;
		float num6 = 0;
		Vector3 vector3 = Vector3.zero;
		float num7 = 0;
		Vector3 vector4 = Vector3.zero;
		
		// Facing follows the sign of the horizontal velocity. At zero velocity the previous facing
		// is kept.
		if((this.controller.velocity.x >= 0) == false)
		{
			if((((UnityEngine.Component)(this)).transform.localScale.x != -2.5f))
			{
				num4 = -2.5f;
				vector = ((UnityEngine.Component)(this)).transform.localScale;
				vector.x = num4;
				((UnityEngine.Component)(this)).transform.localScale = vector;
			}
		}
		if((this.controller.velocity.x <= 0) == false)
		{
			if((((UnityEngine.Component)(this)).transform.localScale.x != 2.5f))
			{
				num5 = 2.5f;
				vector2 = ((UnityEngine.Component)(this)).transform.localScale;
				vector2.x = num5;
				((UnityEngine.Component)(this)).transform.localScale = vector2;
			}
		}
		// While goLeft runs, wandering, the proximity stop and love are all suspended, but gravity
		// and movement still apply.
		if((this.lavender == false))
		{
			if((this.target != ((UnityEngine.Object)(null))))
			{
				num = Vector3.Distance(this.target.transform.position, ((UnityEngine.Component)(this)).transform.position);
			}
			num6 = 0.5f;
			Vector3 vector7 = ((UnityEngine.Component)(this)).transform.position;
			vector7.z = num6;
			((UnityEngine.Component)(this)).transform.position = vector7;
			
			if(this.onPatrol)
			{
				this.patrolCounter -= Time.deltaTime;
				
				if((this.patrolCounter >= 0) == false)
				{
					// Integer Range excludes its maximum, so the roll is 0 to 3. A 0 walks left, a
					// 1 walks right, and a 2 or 3 idles for a longer pause.
					num2 = UnityEngine.Random.Range(0, 4);
					this.patrolCounter = UnityEngine.Random.Range(1f, 2f);
					
					// Past 10 units either side of the spawn point, she is forced to turn back
					// toward it.
					if(((((UnityEngine.Component)(this)).transform.position.x - this.origPos.x) <= 10) == false)
					{
						num2 = 0;
					}
					
					if(((((UnityEngine.Component)(this)).transform.position.x - this.origPos.x) >= -10) == false)
					{
						num2 = 1;
					}
					
					if((num2 == 0))
					{
						this.dir = false;
						this.oldVel = this.controller.velocity;
						this.vel = new Vector3(-4f, 0f, 0f);
						this.goTime = 0;
					}
					
					if((num2 == 1))
					{
						this.dir = true;
						this.oldVel = this.controller.velocity;
						this.vel = new Vector3(4f, 0f, 0f);
						this.goTime = 0;
					}
					
					if((num2 >= 2))
					{
						this.patrolCounter = UnityEngine.Random.Range(1.5f, 4f);
						this.oldVel = this.controller.velocity;
						this.vel = new Vector3(0f, 0f, 0f);
						this.goTime = 0;
					}
				}
			}
			
			if((this.target != ((UnityEngine.Object)(null))))
			{
				// Closer than 3 units she stops patrolling. Farther than 3 she resumes. At exactly
				// 3 the current state is kept.
				if((num >= 3f) == false)
				{
					if(this.onPatrol == true)
					{
						this.onPatrol = false;
						this.oldVel = this.controller.velocity;
						this.vel = new Vector3(0f, 0f, 0f);
						this.goTime = 0;
					}
				}
				
				if((num <= 3f) == false)
				{
					if(this.onPatrol == false)
					{
						this.onPatrol = true;
					}
				}
			}
			if(((this.canLove != false) && (this.target != ((UnityEngine.Object)(null))) && (this.target.tag != "invisible")))
			{
				
				// Within 2 units she halts and faces the player. After 0.1 s of accumulated time,
				// she sends increase once, and only when this slot's deerType is nonzero.
				if((num >= 2f) == false)
				{
					this.oldVel = this.controller.velocity;
					this.vel = new Vector3(0f, 0f, 0f);
					
					if((((UnityEngine.Component)(this)).transform.position.x <= this.target.transform.position.x) == false)
					{
						num7 = -2.5f;
						vector3 = ((UnityEngine.Component)(this)).transform.localScale;
						vector3.x = num7;
						((UnityEngine.Component)(this)).transform.localScale = vector3;
					}
					
					if((((UnityEngine.Component)(this)).transform.position.x >= this.target.transform.position.x) == false)
					{
						num7 = 2.5f;
						vector4 = ((UnityEngine.Component)(this)).transform.localScale;
						vector4.x = num7;
						((UnityEngine.Component)(this)).transform.localScale = vector4;
					}
					this.loveCounter += Time.deltaTime;
					
					if(((this.loveCounter <= 0.1f) == false) && (this.love == false))
					{
						num3 = PlayerPrefs.GetInt(RuntimeServices.op_Addition("deerType", RuntimeServices.Coerce(this.saveNum, typeof(object))));
						
						if((num3 != 0))
						{
							this.love = true;
							this.heart.SendMessage("increase", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				else
				{
					// Leaving the range restarts the timer. She sends decrease only if an increase
					// was sent, so the meter stays balanced.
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
			// While airborne, vertical speed falls by 50 units per second per unit of gravity, and
			// accumulates across frames.
			this.vel.y -= (this.gravity * 50) * (Time.deltaTime);
		}
		else
		{
			// A small constant downward push keeps the controller touching the ground, so
			// isGrounded stays true on the next frame.
			this.vel.y = -0.25f;
		}
		this.goTime += Time.deltaTime;
		
		// goTime is reset to 0 whenever vel changes, so the move blends from oldVel to vel over
		// one second and then holds at vel. For example, at goTime 0.5 the step is halfway between
		// the two.
		this.controller.Move(Vector3.Lerp(this.oldVel * Time.deltaTime, this.vel * Time.deltaTime, this.goTime));
	}
	public virtual void newTarget(GameObject other)
	{
		if((other.tag == "Player") || (other.tag == "invisible"))
		{
			this.target = other;
		}
	}
	public virtual IEnumerator goLeft()
	{
		this.lavender = true;
		this.oldVel = this.controller.velocity;
		this.vel = new Vector3(-4f, 0f, 0f);
		this.goTime = 0;
		yield return new WaitForSeconds(3f);
		this.oldVel = this.controller.velocity;
		this.vel = new Vector3(0f, 0f, 0f);
		this.goTime = 0;
		this.lavender = false;
	}
	/// <summary>
	/// Once this is called, the love block is skipped. An increase already sent is not withdrawn.
	/// </summary>
	public virtual void alreadyUsed()
	{
		this.canLove = false;
	}
	public virtual void Main()
	{
	}
}
