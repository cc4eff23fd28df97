using UnityEngine;

/// <summary>
/// Adult deer that faces and talks to the player when idle, or wanders like an npc when on patrol.
/// </summary>
public class elderDeer : MonoBehaviour {
	public string[] dialogue;
	public Texture[] layTextures;
	public AudioClip finishSound;
	private GameObject target;
	private CharacterController controller;
	private float goTime;
	private float gravity = 1;
	private float learnCounter;
	private float patrolCounter = 0.5f;
	private float origX;
	private bool isLaying = true;
	private bool learning;
	private bool onPatrol;
	private bool goingRight;
	private Vector3 oldVel;
	private Vector3 vel;
	private Vector3 origPos;
	private bool playerHere;
	private bool isTalking;
	private bool mobilePressed;
	private bool canTalk = true;
	private int saveNum;
	
	//when on patrol, the adult deer goes back and forth like a regular npc.
	
	public virtual void  Start (){
		saveNum = PlayerPrefs.GetInt("saveNum");
		target = GameObject.FindGameObjectWithTag("Player");
		// Player and deer never collide, so the player can walk through it to reach the talk
		// trigger.
		Physics.IgnoreCollision(target.collider, collider);
		controller = (GetComponent(typeof(CharacterController)) as CharacterController);
		// Original x scale sign is the facing reference; negating it mirrors the sprite.
		origX = transform.localScale.x;
		
		//if you've already gotten all the powers, don't even bother -
		//the old deer won't exist
		int jumpAlready = PlayerPrefs.GetInt("jumpPower" + saveNum);
		int dashAlready = PlayerPrefs.GetInt("dashPower" + saveNum);
		int razorAlready = PlayerPrefs.GetInt("razorPower" + saveNum);
		int antlerAlready = PlayerPrefs.GetInt("antlerPower" + saveNum);
		// With all four powers saved as 1, nothing is left to teach and the deer is removed at
		// load.
		if(jumpAlready == 1 && dashAlready == 1 && razorAlready == 1 && antlerAlready == 1) Destroy(gameObject);
	}
	
	public virtual void  findPlayer (){
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	public virtual void  Update (){
		if(target == null) findPlayer();
		float theDistance;
		GameObject dialogueBox;
		
		// Pinned to z 0.5 so it sits behind objects drawn at z -0.5.
		transform.position = new Vector3(transform.position.x, transform.position.y, 0.5f);
		//if the target is close and presses the up key, start talking
		if(onPatrol == false) {
			// Computed but the talk check relies on playerHere from the trigger instead.
			theDistance = Vector3.Distance(target.transform.position, transform.position);
			
		if(canTalk == true) {
			// Keyboard and stick both start the same dialogue; isTalking blocks a second start
			// until cutShort() clears it.
			if(Input.GetButtonDown("key1down") && playerHere == true && isTalking == false) {
				isTalking = true;
				dialogueBox = GameObject.Find("dialogueBox");
				dialogueBox.SendMessage("startDialogue", dialogue, SendMessageOptions.DontRequireReceiver);
				dialogueBox.SendMessage("finishedObject", this.gameObject, SendMessageOptions.DontRequireReceiver);
				target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
			} else if(Input.GetAxis("p1vertical") > 0.75f && playerHere == true && isTalking == false) {
				isTalking = true;
				dialogueBox = GameObject.Find("dialogueBox");
				dialogueBox.SendMessage("startDialogue", dialogue, SendMessageOptions.DontRequireReceiver);
				dialogueBox.SendMessage("finishedObject", this.gameObject, SendMessageOptions.DontRequireReceiver);
				target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
			}
		}
			//makes the deer face you
			if(target.transform.position.x < transform.position.x) {
				if(transform.localScale.x != -origX) transform.localScale = new Vector3(-origX, transform.localScale.y, transform.localScale.z);
			}
			if(target.transform.position.x > transform.position.x) {
				if(transform.localScale.x != origX) transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
			}
		} else {
			//this makes the adult deer wander in place like an npc
			patrolCounter -= Time.deltaTime;
			// A new move is chosen every one to two seconds; idle picks a longer wait of 1.5 to 4.
			if(patrolCounter < 0) {
				
				// Range upper bound is exclusive for ints: 0 left, 1 right, 2 or 3 idle, so idling
				// is twice as likely as either walk.
				int movement = Random.Range(0, 4);
				
				patrolCounter = Random.Range(1.0f, 2.0f);
				
				// Forces a walk back once more than 10 units from origPos, keeping the wander on a
				// leash.
				if(transform.position.x - origPos.x > 10) movement = 0;
				if(transform.position.x - origPos.x < -10) movement = 1;
				//0 = walk left
				if(movement == 0) {
					goingRight = false;
					// Keeping the current velocity lets the move below blend from it over one
					// second via goTime.
					oldVel = controller.velocity;
					vel = new Vector3(-4, 0, 0);
					goTime = 0;
				}
				//1 = walk right
				if(movement == 1) {
					goingRight = true;
					oldVel = controller.velocity;
					vel = new Vector3(4, 0, 0);
					goTime = 0;
				}
				//2 = idle
				if(movement >= 2) {
					patrolCounter = Random.Range(1.5f, 4.0f);
				
					oldVel = controller.velocity;
					vel = new Vector3(0, 0, 0);
					goTime = 0;
					
					int chance = Random.Range(0, 2);
					if(chance == 1) BroadcastMessage("doIdle", SendMessageOptions.DontRequireReceiver);
				}
			}
			//turn the deer around
			if(controller.velocity.x < 0) {
				if(transform.localScale.x != -origX) transform.localScale = new Vector3(-origX, transform.localScale.y, transform.localScale.z);
			}
			if(controller.velocity.x > 0) {
				if(transform.localScale.x != origX) transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
			}
		}
		
		if(controller.isGrounded == false) {
			vel.y -= gravity * 50 * Time.deltaTime;
		} else {
			// Small downward push keeps the controller reporting grounded on the next frame.
			vel.y = -0.25f;
		}
		goTime += Time.deltaTime;
		// Lerp parameter is clamped to 1, so after goTime reaches one second the deer moves at
		// full vel.
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));
	}
	
	//when the player gets near the old deer the first time, hand the player
	//to its child scripts as their target
	public virtual void  OnTriggerEnter ( Collider other  ){
		// "invisible" counts as the player too, so the deer reacts to either tag.
		if(other.tag == "Player" || other.tag == "invisible") {
			// Child scripts get the player as target only on the first entry.
			if(isLaying == true) {
				isLaying = false;
				BroadcastMessage("playerTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
			}
			playerHere = true;
		}
	}
	
	//if the player leaves the general area the old deer is sitting on,
	//the player is no longer here
	public virtual void  OnTriggerExit ( Collider other  ){
		if(other.tag == "Player" || other.tag == "invisible") {
			playerHere = false;
		}
	}
	
	public virtual void  finished (){
		//once you've read out the old deer dialogue, make it so you can't
		//do it again
		canTalk = false;
		playerHere = false;
	}

	/// <summary>
	/// Sent when dialogue ends; children decide whether a skill is still to be taught, then talking
	/// is disabled.
	/// </summary>
	public virtual void  stoppedTalking (){
		BroadcastMessage("doLearn", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("deleteKey", SendMessageOptions.DontRequireReceiver);
		canTalk = false;
		playerHere = false;
		audio.PlayOneShot(finishSound);
	}
	
	public virtual void  cutShort (){
		isTalking = false;
	}
}
