using UnityEngine;
using System.Collections;

/// <summary>
/// Swaps sprite frames on the renderer's material from one of six texture sets, picked by deerType
/// from 0 (young) to 5 (elder). The Misc sets are indexed up to 7 here, so each needs at least
/// eight frames.
/// </summary>
[System.Serializable]
public class playerAnimator : MonoBehaviour {

	//variables for each of the textures that shapeshifting can happen with
	public Texture[] youngIdle;
	public Texture[] youngWalk;
	public Texture[] youngPush;
	public Texture[] youngRun;
	public Texture[] youngJump;
	public Texture[] youngMisc;

	public Texture[] teenIdle;
	public Texture[] teenWalk;
	public Texture[] teenPush;
	public Texture[] teenRun;
	public Texture[] teenJump;
	public Texture[] teenMisc;
	
	public Texture[] teen1Idle;
	public Texture[] teen1Walk;
	public Texture[] teen1Push;
	public Texture[] teen1Run;
	public Texture[] teen1Jump;
	public Texture[] teen1Misc;
	
	public Texture[] teen2Idle;
	public Texture[] teen2Walk;
	public Texture[] teen2Push;
	public Texture[] teen2Run;
	public Texture[] teen2Jump;
	public Texture[] teen2Misc;
	
	public Texture[] adultIdle;
	public Texture[] adultWalk;
	public Texture[] adultPush;
	public Texture[] adultRun;
	public Texture[] adultJump;
	public Texture[] adultMisc;
	
	public Texture[] elderIdle;
	public Texture[] elderWalk;
	public Texture[] elderPush;
	public Texture[] elderRun;
	public Texture[] elderJump;
	public Texture[] elderMisc;
	
	public Texture[] toadTextures;
	
	public GameObject waterSplash; //particle reference for splash in water
 	public GameObject sandSplash; //particle reference for splash in sand
	
	public AudioClip waterSound; //sound reference for splash in water
	public AudioClip sandSound; //sound reference for splash in sand
	public GameObject growParticle; //particle effect for growing
	public GameObject razorParticle; //particle effect when using razor hooves
	
	public Material normalMat; //the normal material back
	public Material moonMat; //the material with the overlay added on
	public GameObject movableObjects; //the gameobject that handles movable objects, for teh vertical shifting
	
	public GameObject polymorphParticle; //the mushroom cloud animation for polymorphing into toad
	
	private Texture[] curIdle; //current idle texture
	private Texture[] curWalk; //current walking texture
	private Texture[] curPush; //current pushing texture
	private Texture[] curRun; //current running texture
	private Texture[] curJump; //current jumping texture
	private Texture[] curMisc; //current miscellaneous texture
	
	private CharacterController controller; //reference to the character's controller
	
	private GameObject cam; //reference to the camera

	private bool isAttacking; //currently attacking?
	
	private float jumpCounter;
	private float fallCounter; 
	
	private bool canAnimate; //can it animate? i use this to affect whether the controls work
	
	private bool isDead; //used while dying
	
	private bool canSplash; //affects water
	private bool canSandSplash; //affects quicksand
	private bool onRamp; //affects playing animations on a ramp
	
	private float xScale;
	
	private float speed; //speed of the character
	private float counter;
	private float idleCounter;
	private float splashCounter;
	private int i; //iterator
	private int iJump;
	private int deerType;
	private bool usedRazor; //useful for adding uneven ground effect
	
	private bool isPushing;
	
	private bool onIce;
	private bool iceAnimate;
	private float oldSpeed;
	
	private int saveNum;
	
	public IEnumerator Start () {
	
		// The form is stored per save slot under the key "deerType" + saveNum, so each slot keeps
		// its own growth stage.
		saveNum = PlayerPrefs.GetInt("saveNum");
		deerType = PlayerPrefs.GetInt("deerType" + saveNum);
		getScale(deerType);
		// With doRay false this coroutine never yields, so the cur arrays are filled before the
		// frames below read curMisc.
		StartCoroutine(animationSwitch(false));
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		// getScale has set xScale to the world width, which the local x scale equals only when no
		// moving platform's scale lies between; Update flips between +xScale and -xScale.
		if(transform.parent == null) {
			xScale = transform.localScale.x;
		}
		controller = (CharacterController) GetComponent(typeof(CharacterController) );
		
		// Plays the death frames in reverse (3 down to 0) as a wake-up, then idle. Controls stay
		// off until canAnimate is set at the end, about 4.4 seconds in.
		renderer.material.mainTexture = curMisc[3];
		yield return new WaitForSeconds(4.0f);
		
		renderer.material.mainTexture = curMisc[2];
		yield return new WaitForSeconds(0.1f);
		
		renderer.material.mainTexture = curMisc[1];
		yield return new WaitForSeconds(0.1f);
		
		renderer.material.mainTexture = curMisc[0];
		yield return new WaitForSeconds(0.1f);
		
		renderer.material.mainTexture = curIdle[0];
		yield return new WaitForSeconds(0.1f);
		
		canAnimate = true;
	}
	
	//sets the player speed to that of the script from baseActions
	public virtual void getSpeed (float theSpeed) {
		speed = theSpeed;
	}
	
	/// <summary>
	/// Attacks, eating (canAnimate false) and death freeze flipping and frame changes, but splashes
	/// and the razor effect below still run.
	/// </summary>
	public virtual void Update () {
		float runSpeed = 0;
		
		if(!isAttacking && canAnimate && !isDead) {
			if(transform.parent == null) { //if not child of moving platform
				if(controller.velocity.x < 0 && transform.localScale.x != -xScale) { //moving left only
					Vector3 flipScale = transform.localScale;
					flipScale.x = -xScale; //flip around scaling
					transform.localScale = flipScale;
					Vector3 splashScale = waterSplash.transform.localScale;
					splashScale.x = -1; //flip the splash particle too
					waterSplash.transform.localScale = splashScale;
					Vector3 sandScale = sandSplash.transform.localScale;
					sandScale.x = -1; //flip the sand particle too
					sandSplash.transform.localScale = sandScale;
				}
				if(controller.velocity.x > 0 && transform.localScale.x != xScale) { //moving right only
					Vector3 flipScale = transform.localScale;
					flipScale.x = xScale; //restore original scaling
					transform.localScale = flipScale;
					Vector3 splashScale = waterSplash.transform.localScale;
					splashScale.x = 1; //reset the water splash too
					waterSplash.transform.localScale = splashScale;
					Vector3 sandScale = sandSplash.transform.localScale;
					sandScale.x = 1; //back to normal sand splash as well
					sandSplash.transform.localScale = sandScale;
				}
			} else { //child of moving platform
				// Under a scaled parent, local x is divided by the parent's x so the world width
				// still equals xScale. Example: parent x 2 and xScale 2.2 give local -1.1 when
				// facing left.
				if(controller.velocity.x < 0 && transform.localScale.x != -xScale/transform.parent.transform.localScale.x) { //moving left only (account for scaling!)
					Vector3 flipScale = transform.localScale;
					flipScale.x = -xScale/transform.parent.transform.localScale.x; //flip around scaling
					transform.localScale = flipScale;
					Vector3 splashScale = waterSplash.transform.localScale;
					splashScale.x = -1; //flip the splash particle too
					waterSplash.transform.localScale = splashScale;
					Vector3 sandScale = sandSplash.transform.localScale;
					sandScale.x = -1; //flip the sand particle too
					sandSplash.transform.localScale = sandScale;
				}
				if(controller.velocity.x > 0 && transform.localScale.x != xScale/transform.parent.transform.localScale.x) { //moving right only (account for scaling!)
					Vector3 flipScale = transform.localScale;
					flipScale.x = xScale/transform.parent.transform.localScale.x; //restore original scaling
					transform.localScale = flipScale;
					Vector3 splashScale = waterSplash.transform.localScale;
					splashScale.x = 1; //reset the water splash too
					waterSplash.transform.localScale = splashScale;
					Vector3 sandScale = sandSplash.transform.localScale;
					sandScale.x = 1; //back to normal sand splash as well
					sandSplash.transform.localScale = sandScale;
				}
			}		
			
			
			if(!onRamp) { //affect walk on ramp
				// Jump frames advance at 12 per second. The first half of curJump plays while
				// rising faster than 2 and the second half while falling. Integer halving means a
				// 9-frame set shows frames 0-3 and 4-7 and never frame 8.
				if(!controller.isGrounded && controller.velocity.y > 2) { //play the first half of the jump animation while rising
					jumpCounter = jumpCounter + (Time.deltaTime * 12);
					
					if(jumpCounter < (curJump.Length/2)) {
						int frame = Mathf.FloorToInt(jumpCounter);

						renderer.material.mainTexture = curJump[frame];
					}
				}
				// A vertical speed of exactly 2 matches neither branch, so the current frame
				// holds.
				if(!controller.isGrounded && controller.velocity.y < 2) { //play the second half of the jump animation while falling
					fallCounter = fallCounter + (Time.deltaTime * 12);
					
					if(fallCounter < (curJump.Length/2)) {
						int frame = Mathf.FloorToInt(fallCounter);
						
						renderer.material.mainTexture = curJump[frame + (curJump.Length/2)];
					}
				}
			}
		
			#region animations
			
			runSpeed = controller.velocity.x;
			
			if(runSpeed < 0) {
				runSpeed = runSpeed * -1;
			}
			
			//for the ice
			if(onIce) {
				// On ice, slowing by more than 0.01 since the last frame counts as sliding and
				// forces the idle pose further down.
				if(runSpeed < oldSpeed-0.01f) {
					iceAnimate = true;
				} else {
					iceAnimate = false;
				}
				
				oldSpeed = runSpeed;
			}
			
			// After 2 seconds standing still on the ground, idle switches from frame 0 to frame 1.
			if(runSpeed == 0 && !isPushing) {
				idleCounter = idleCounter + Time.deltaTime;
				
				if(controller.isGrounded && idleCounter < 2.0f && renderer.material.mainTexture != curIdle[0]) {
					renderer.material.mainTexture = curIdle[0];
				}
				if(controller.isGrounded && idleCounter > 2.0f && renderer.material.mainTexture != curIdle[1]) {
					renderer.material.mainTexture = curIdle[1];
				}
			} else {
				idleCounter = 0;
			}
			
			
			if(controller.isGrounded || onRamp) {
				// Landing or standing on a ramp resets both jump counters, so the next jump starts
				// from its first frame.
				jumpCounter = 0; //reset jump and fall animations
				fallCounter = 0;
				
				iJump = 0;
				
				// Running starts within 0.5 of the top speed. Example: with speed 6, runSpeed
				// above 5.5 runs and anything between 0 and 5.5 walks.
				if (runSpeed > speed - 0.5f) { //running
					if(deerType != 0) {
						// counter is a fractional frame position. A frame is shown once each time
						// counter passes the next integer i, and both wrap to 0 once counter
						// exceeds the set length. Run, walk and push share counter and i, so
						// changing gait carries on from the current index.
						counter = counter + (Time.deltaTime * runSpeed * 1.5f); // run slower if not the young deer.
					} else {
						counter = counter + (Time.deltaTime * runSpeed * 4);
					}
					if(counter < curRun.Length && counter > i && renderer.material.mainTexture != curRun[i]) {
						renderer.material.mainTexture = curRun[i];
						i++;
					}
					if (counter > curRun.Length) {
						counter = 0;
						i = 0;
					}
				}
				
				if(runSpeed > 0 && runSpeed < speed - 0.5f && !isPushing) { //walking
					counter = counter + (Time.deltaTime * runSpeed * 3);
					if(counter < curWalk.Length && counter > i && renderer.material.mainTexture != curWalk[i]) {
						renderer.material.mainTexture = curWalk[i];
						i++;
					}
					if (counter > curWalk.Length) {
						counter = 0;
						i = 0;
					}
				}
				
				if(runSpeed > 0 && isPushing) { //pushing
					counter = counter + (Time.deltaTime * runSpeed * 6);
					if(counter < curPush.Length && counter > i && renderer.material.mainTexture != curPush[i]) {
						renderer.material.mainTexture = curPush[i];
						i++;
					}
					if (counter > curPush.Length) {
						counter = 0;
						i = 0;
					}
				}
				
				// Placed after the gait blocks so the sliding pose overrides any run or walk frame
				// set this frame.
				if(iceAnimate) { //sliding on ice
					renderer.material.mainTexture = curIdle[0];
				}
			}
			
			#endregion	
		}
		
		#region splashing
		
		if(canSplash) {
			// splashCounter limits the water splash sound to about once every 0.5 seconds while
			// moving. The sand block also advances this counter but never resets it.
			splashCounter = splashCounter + Time.deltaTime;
		
			if(runSpeed > 0.25f) {
				waterSplash.particleSystem.Play();
				
				if(splashCounter > 0.5f) {
					doSplashSound();
					
					splashCounter = 0;
				}
			} else {
				waterSplash.particleSystem.Stop();
			}
		} else {
			waterSplash.particleSystem.Stop();
		}
		
		if(canSandSplash) {
			splashCounter = splashCounter + Time.deltaTime;
		
			if(runSpeed > 0.25f) {
				sandSplash.particleSystem.Play();
			} else {
				sandSplash.particleSystem.Stop();
			}
		} else {
			sandSplash.particleSystem.Stop();
		}
		
		#endregion
		
		#region usedRazor
		
		// razorHoof sets usedRazor, and the effect fires on the first grounded frame after that.
		// The flag is cleared so it fires once per use.
		if(controller.isGrounded && usedRazor) {
			Instantiate(razorParticle, transform.position - new Vector3(0,0.5f,0), Quaternion.Euler(0,0,0));
			
			// DontRequireReceiver lets this go through quietly if the camera has no startShaking
			// handler.
			cam.SendMessage("startShaking", 0.25f, SendMessageOptions.DontRequireReceiver);
			
			usedRazor = false; //so it only happens once
		}
		
		#endregion
	}
	
	public virtual IEnumerator dashed () {
		isAttacking = true;
		
		// Frame 7 of Misc is the attack pose, and frame 6 is used for razor and eating.
		renderer.material.mainTexture = curMisc[7];
		
		yield return new WaitForSeconds(0.2f);
		
		isAttacking = false;
	}
	
	public virtual IEnumerator smallAttack () {
		isAttacking = true;
		
		renderer.material.mainTexture = curMisc[7];
		
		yield return new WaitForSeconds(0.2f);
		
		isAttacking = false;
	}
	
	public virtual IEnumerator razorHoof () {
		usedRazor = true; //true on start so that it activates once on the ground
		
		isAttacking = true;
		
		renderer.material.mainTexture = curMisc[6];
		
		yield return new WaitForSeconds(0.2f);
		
		isAttacking = false;
	}
	
	public virtual IEnumerator died () {
		// Guards against running the death frames twice. fakeDeath has no such guard and always
		// clears isDead afterwards.
		if(!isDead) {
			isDead = true;
			
			renderer.material.mainTexture = curMisc[0];
			yield return new WaitForSeconds(0.1f);
			
			renderer.material.mainTexture = curMisc[1];
			yield return new WaitForSeconds(0.1f);
		
			renderer.material.mainTexture = curMisc[2];
			yield return new WaitForSeconds(0.1f);
			
			renderer.material.mainTexture = curMisc[3];
		}
	}
	
	/// <summary>
	/// Plays death frames 0-3, holds them for 2.5 seconds, then plays them back to frame 0.
	/// Animation is frozen for about 3 seconds in all.
	/// </summary>
	public virtual IEnumerator fakeDeath () {
		isDead = true;
			
		renderer.material.mainTexture = curMisc[0];
		yield return new WaitForSeconds(0.1f);
			
		renderer.material.mainTexture = curMisc[1];
		yield return new WaitForSeconds(0.1f);
		
		renderer.material.mainTexture = curMisc[2];
		yield return new WaitForSeconds(0.1f);
			
		renderer.material.mainTexture = curMisc[3];
		
		yield return new WaitForSeconds(2.5f);
		
		renderer.material.mainTexture = curMisc[2];
		yield return new WaitForSeconds(0.1f);
			
		renderer.material.mainTexture = curMisc[1];
		yield return new WaitForSeconds(0.1f);
		
		renderer.material.mainTexture = curMisc[0];
			
		isDead = false;
	}
	
	public virtual IEnumerator eatAnimation () {
		// Eating only plays on the ground. When airborne, animation is not paused.
		if(controller.isGrounded) {
			canAnimate = false;
			
			renderer.material.mainTexture = curMisc[6];
			
			yield return new WaitForSeconds(0.3f);
			
			canAnimate = true;
		}
	}
	
	public virtual void OnTriggerStay (Collider other) { //affects ramps
		// The -10 degree tilt stays on while grounded inside a ramp trigger. It is reset to 0 only
		// on leaving the trigger.
		if(other.tag == "Ramp" && controller.isGrounded) {
			onRamp = true;
			
			//tilt the player's rotation to -10
			Vector3 tilt = this.transform.eulerAngles;
			tilt.z = -10;
			this.transform.eulerAngles = tilt;
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		// Layer 4 is treated as water and layer 14 as quicksand. Entering bursts 100 particles and
		// plays the sound once.
		if(other.collider.gameObject.layer == 4) { //entered water
			canSplash = true;
			
			waterSplash.particleSystem.Emit(100);
			
			doSplashSound();
		}
		if(other.collider.gameObject.layer == 14) { //entered quicksand
			canSandSplash = true;
			
			sandSplash.particleSystem.Emit(100);
			
			doSandSound();
		}
		
		if(other.tag == "pushabletrigger") {
			isPushing = true;
		}
		
		if(other.name == "ice") {
			onIce = true;
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if(other.collider.gameObject.layer == 4) { //exit the water
			// The splash is dropped to y -1 for the exit burst and then put back at -0.6, its
			// resting height for the continuous splash.
			Vector3 splashPos = waterSplash.transform.localPosition;
			splashPos.y = -1;
			waterSplash.transform.localPosition = splashPos;
			
			waterSplash.particleSystem.Emit(100);
			
			splashPos = waterSplash.transform.localPosition;
			splashPos.y = -0.6f;
			waterSplash.transform.localPosition = splashPos;
			
			doSplashSound();
			
			canSplash = false;
		}
		if(other.collider.gameObject.layer == 14) { //exit the quicksand
			Vector3 sandPos = sandSplash.transform.localPosition;
			sandPos.y = -1;
			sandSplash.transform.localPosition = sandPos;
			
			sandSplash.particleSystem.Emit(100);
			
			sandPos = sandSplash.transform.localPosition;
			sandPos.y = -0.6f;
			sandSplash.transform.localPosition = sandPos;
			
			doSandSound();
			
			canSandSplash = false;
		}
		
		if(other.tag == "Ramp") {
			onRamp = false;
			
			//set player's rotation to 0
			Vector3 tilt = this.transform.eulerAngles;
			tilt.z = 0;
			this.transform.eulerAngles = tilt;
		}
		
		if(other.tag == "pushabletrigger") {
			isPushing = false;
		}
		
		if(other.name == "ice") {
			onIce = false;
			iceAnimate = false;
		}
	}
	
	//a simple animation switcher that allows more adult-like animation sets
		//has a mask for the shapeshifting ray animation thing
	public virtual IEnumerator animationSwitch (bool doRay) {
		// The old sets stay null for deerType 0, which is why the flashing below is skipped for
		// the young form.
		Texture[] oldIdle = null;
		Texture[] oldWalk = null;
		Texture[] oldPush = null;
		Texture[] oldRun = null;
		Texture[] oldJump = null;
		Texture[] oldMisc = null;
		
		Texture[] newIdle = null;
		Texture[] newWalk = null;
		Texture[] newPush = null;
		Texture[] newRun = null;
		Texture[] newJump = null;
		Texture[] newMisc = null;
		
		if(doRay) {
			StartCoroutine(spawnRay());
		}
		
		if(deerType == 0) { //young
			curIdle = youngIdle;
			curWalk = youngWalk;
			curPush = youngPush;
			curRun = youngRun;
			curJump = youngJump;
			curMisc = youngMisc;
		}
		
		if(deerType == 1) { //teen
			curIdle = teenIdle;
			curWalk = teenWalk;
			curPush = teenPush;
			curRun = teenRun;
			curJump = teenJump;
			curMisc = teenMisc;
			
			oldIdle = youngIdle;
			oldWalk = youngWalk;
			oldPush = youngPush;
			oldRun = youngRun;
			oldJump = youngJump;
			oldMisc = youngMisc;
		}
		
		if(deerType == 2) { //teen + 1
			curIdle = teen1Idle;
			curWalk = teen1Walk;
			curPush = teen1Push;
			curRun = teen1Run;
			curJump = teen1Jump;
			curMisc = teen1Misc;
			
			oldIdle = teenIdle;
			oldWalk = teenWalk;
			oldPush = teenPush;
			oldRun = teenRun;
			oldJump = teenJump;
			oldMisc = teenMisc;
		}
		
		if(deerType == 3) { //teen + 2
			curIdle = teen2Idle;
			curWalk = teen2Walk;
			curPush = teen2Push;
			curRun = teen2Run;
			curJump = teen2Jump;
			curMisc = teen2Misc;
			
			oldIdle = teen1Idle;
			oldWalk = teen1Walk;
			oldPush = teen1Push;
			oldRun = teen1Run;
			oldJump = teen1Jump;
			oldMisc = teen1Misc;
		}
		
		if(deerType == 4) { //adult
			curIdle = adultIdle;
			curWalk = adultWalk;
			curPush = adultPush;
			curRun = adultRun;
			curJump = adultJump;
			curMisc = adultMisc;
			
			oldIdle = teen2Idle;
			oldWalk = teen2Walk;
			oldPush = teen2Push;
			oldRun = teen2Run;
			oldJump = teen2Jump;
			oldMisc = teen2Misc;
		}
		
		if(deerType == 5) { //old
			curIdle = elderIdle;
			curWalk = elderWalk;
			curPush = elderPush;
			curRun = elderRun;
			curJump = elderJump;
			curMisc = elderMisc;
			
			oldIdle = adultIdle;
			oldWalk = adultWalk;
			oldPush = adultPush;
			oldRun = adultRun;
			oldJump = adultJump;
			oldMisc = adultMisc;
		}
		
		newIdle = curIdle;
		newWalk = curWalk;
		newPush = curPush;
		newRun = curRun;
		newJump = curJump;
		newMisc = curMisc;
		
		if(doRay && deerType != 0) {
			// Flashing only swaps the idle set between the new and previous form: 30 cycles of
			// 0.015 + 0.015 seconds, about 0.9 seconds. Walking or running during it already uses
			// the new frames.
			for(int i = 0; i < 30; i++) {
				curIdle = newIdle;
				yield return new WaitForSeconds(0.015f);
				
				curIdle = oldIdle;
				yield return new WaitForSeconds(0.015f);
			}
		}
		
		// Reassigns every set so the new form is final even if the loop above was skipped.
		curIdle = newIdle;
		curWalk = newWalk;
		curPush = newPush;
		curRun = newRun;
		curJump = newJump;
		curMisc = newMisc;
	}
	
	//spawns the three particle rays that govern the shapeshifting animation
	public virtual IEnumerator spawnRay () {
		// Three rays are spawned 0.33 seconds apart, about 0.66 seconds in all. Each is parented
		// to the player so it follows and scales with it.
		GameObject growRay = (GameObject) Instantiate (growParticle, transform.position, Quaternion.Euler(-90,0,0));
		growRay.transform.parent = transform; //be a child of the deer so the scaling is not broken
		
		yield return new WaitForSeconds(0.33f); //wait for the designated "scaling period"
		
		GameObject growRay2 = (GameObject) Instantiate (growParticle, transform.position, Quaternion.Euler(-90,0,0));
		growRay2.transform.parent = transform;
		
		yield return new WaitForSeconds(0.33f);
		
		GameObject growRay3 = (GameObject) Instantiate (growParticle, transform.position, Quaternion.Euler(-90,0,0));
		growRay3.transform.parent = transform;
	}
	
	//+1 growth
	public virtual void growUp () {
		// Growth stops at the elder (5). A call at 5 still saves and replays the ray effect.
		if(deerType < 5) {
			deerType += 1;
		}
		
		// Saved before the switch so the new form persists for this save slot.
		PlayerPrefs.SetInt("deerType" + saveNum, deerType);
		
		StartCoroutine(animationSwitch(true));
	}
	
	//grow straight into the elder
	public virtual void growElder () {
		if(deerType < 5) {
			deerType = 5;
		}
		
		PlayerPrefs.SetInt("deerType" + saveNum, deerType);
		
		StartCoroutine(animationSwitch(true));
	}
	
	//transform the character scale given the deer type
	public virtual void getScale (int type) {
		if(transform.parent == null) { //if we are not a child of a moving platform
		
			// Every form but the young is lifted 0.25 units. Each call raises the player again.
			if(type != 0) { //move up to counteract new scaling?
				Vector3 raisedPos = transform.position;
				raisedPos.y = transform.position.y + 0.25f;
				transform.position = raisedPos;
			}
		
			if (type == 0) {
				transform.localScale = new Vector3(2,2,1);
				
				Vector3 movablePos = movableObjects.transform.localPosition;
				movablePos.y = -0.18f;
				movableObjects.transform.localPosition = movablePos;
			}
			if (type == 1) {
				transform.localScale = new Vector3(2.2f,2.2f,1);
				
				Vector3 movablePos = movableObjects.transform.localPosition;
				movablePos.y = 0.05f;
				movableObjects.transform.localPosition = movablePos;
			}
			if (type == 2) {
				transform.localScale = new Vector3(2.3f,2.3f,1);
				
				Vector3 movablePos = movableObjects.transform.localPosition;
				movablePos.y = 0.05f;
				movableObjects.transform.localPosition = movablePos;
			}
			if (type == 3) {
				transform.localScale = new Vector3(2.45f,2.45f,1);
				
				Vector3 movablePos = movableObjects.transform.localPosition;
				movablePos.y = 0.05f;
				movableObjects.transform.localPosition = movablePos;
			}
			if (type == 4) {
				transform.localScale = new Vector3(2.6f,2.6f,1);
				
				Vector3 movablePos = movableObjects.transform.localPosition;
				movablePos.y = 0.17f;
				movableObjects.transform.localPosition = movablePos;
			}
			if (type == 5) {
				transform.localScale = new Vector3(2.8f,2.8f,1);
			}
			
			// Records the new facing width so Update flips to the grown size.
			xScale = transform.localScale.x;
		
		} else { //child of a moving platform
			if(type != 0) { //move up to counteract new scaling?
				Vector3 raisedPos = transform.position;
				raisedPos.y = transform.position.y + 0.25f;
				transform.position = raisedPos;
			}
		
			//divide scale by parent transform thing
			if (type == 0) {
				transform.localScale = new Vector3(2/transform.parent.transform.localScale.x, 2/transform.parent.transform.localScale.y, 1/transform.parent.transform.localScale.z);
			}
			if (type == 1) {
				transform.localScale = new Vector3(2.2f/transform.parent.transform.localScale.x, 2.2f/transform.parent.transform.localScale.y, 1/transform.parent.transform.localScale.z);
			}
			if (type == 2) {
				transform.localScale = new Vector3(2.3f/transform.parent.transform.localScale.x, 2.3f/transform.parent.transform.localScale.y, 1/transform.parent.transform.localScale.z);
			}
			if (type == 3) {
				transform.localScale = new Vector3(2.45f/transform.parent.transform.localScale.x, 2.45f/transform.parent.transform.localScale.y, 1/transform.parent.transform.localScale.z);
			}
			if (type == 4) {
				transform.localScale = new Vector3(2.6f/transform.parent.transform.localScale.x, 2.6f/transform.parent.transform.localScale.y, 1/transform.parent.transform.localScale.z);
			}
			if (type == 5) {
				transform.localScale = new Vector3(2.8f/transform.parent.transform.localScale.x, 2.8f/transform.parent.transform.localScale.y, 1/transform.parent.transform.localScale.z);
			}
			
			//multiply scale by parent transform thing to compensate in the next part
			xScale = transform.localScale.x * transform.parent.transform.localScale.x;
		
		}
	}
	
	//play water splash
	public virtual void doSplashSound () {
		audio.PlayOneShot(waterSound);
	}
	
	//play sand splash
	public virtual void doSandSound () {
		audio.PlayOneShot(sandSound);
	}
	
	//after using moonflowers
	public virtual void usedMoonflower () {
		// Only the tag changes to "invisible" here. Anything keyed on the tag, such as the acorn
		// door, reacts to it.
		transform.tag = "invisible"; //so we can go through the acorn door
		
		renderer.material = moonMat;
	}
	
	//no more invisible
	public virtual void removeMoonflower () {
		transform.tag = "Player"; //we can be seen again
		
		renderer.material = normalMat;
	}
	
	//reset the jump animation (it was just bugging out visually)
	public virtual void resetJump () {
		jumpCounter = 0;
		fallCounter = 0;
		iJump = 0;
	}
	
	//turn into toad
	public virtual IEnumerator useToadTextures () {
		Instantiate(polymorphParticle, transform.position, Quaternion.Euler(0,0,0));
		
		// All six sets point at the toad frames, so every state shows toad textures.
		curIdle = toadTextures;
		curWalk = toadTextures;
		curPush = toadTextures;
		curRun = toadTextures;
		curJump = toadTextures;
		curMisc = toadTextures;
		
		// The index and counter are zeroed because the toad set may be shorter than the current
		// frame index.
		i = 0;
		counter = 0;
		
		yield return new WaitForSeconds(10.0f); //10 seconds of toad
		
		Instantiate(polymorphParticle, transform.position, Quaternion.Euler(0,0,0));
		
		// After 10 seconds the form saved in deerType is restored without the ray effect. Zeroing
		// again keeps the index inside the restored sets.
		StartCoroutine(animationSwitch(false));
		
		i = 0;
		counter = 0;
	}
}
