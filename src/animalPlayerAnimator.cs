/*
 * Animates a character controlled by a CharacterController by swapping the texture on its
 * renderer's material each frame, and plays water splash particles and sound. Start plays the
 * resTextures frames backwards as an intro. After that, Update flips the character to face its
 * horizontal velocity and picks jump, fall, idle, run or attack frames. Other code starts the
 * attacked, died and eatAnimation coroutines, and these change the flags and counters that Update
 * reads. Trigger callbacks set the water, ramp and pushing flags. The run cycle and the attack
 * share the frame index i.
 */
using System.Collections;
using UnityEngine;

public class animalPlayerAnimator : MonoBehaviour {
	
	public float frameRate = 8.0f;
	public float attackFrameRate = 8.0f;
	
	public Texture[] idleTextures;
	public Texture[] runTextures;
	public Texture[] jumpTextures;
	public Texture[] attackTextures;
	public Texture[] resTextures;
	public Texture eatTexture;
	
	public GameObject waterSplash;
	public AudioClip waterSound;
	
	private CharacterController controller;
	private GameObject cam;
	
	private bool isAttacking = false;
	
	private float jumpCounter = 0.0f;
	private float fallCounter = 0.0f;
	private float attackCounter = 0.0f;
	
	/// <summary>
	/// Stays false until Start finishes the intro, and eatAnimation clears it for 0.3 s. Update
	/// animates movement only while it is true and isDead is false.
	/// </summary>
	private bool canAnimate = false;
	private bool isDead = false;
	private bool canSplash = false;
	private bool onRamp = false;
	
	/// <summary>
	/// The width read in Start. Its sign is flipped to face left or right.
	/// </summary>
	private float xScale;
	
	private float speed;
	private float counter = 0.0f;
	private float idleCounter = 0.0f;
	private float splashCounter = 0.0f;
	
	/// <summary>
	/// A frame index shared by the run cycle and the attack animation, so attacked resets it before
	/// and after an attack.
	/// </summary>
	private int i = 0;
	private int iJump = 0;

	private int deerType;
	private bool usedRazor = false;
	private bool isPushing = false;

	private int saveNum;
	
	/// <summary>
	/// Runs as a coroutine. If resTextures is not empty, it shows frames 3, 2, 1, 0 (the first held
	/// for 4 s, the others for 0.1 s), then idle frame 0, and then enables animation. This needs at
	/// least four resTextures and one idle texture.
	/// </summary>
	IEnumerator Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		deerType = PlayerPrefs.GetInt("deerType" + saveNum);
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		xScale = transform.localScale.x;
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		if(resTextures.Length != 0) {
			renderer.material.mainTexture = resTextures[3];
			yield return new WaitForSeconds(4);
			renderer.material.mainTexture = resTextures[2];
			yield return new WaitForSeconds(0.1f);
			renderer.material.mainTexture = resTextures[1];
			yield return new WaitForSeconds(0.1f);
			renderer.material.mainTexture = resTextures[0];
			yield return new WaitForSeconds(0.1f);
			renderer.material.mainTexture = idleTextures[0];
			yield return new WaitForSeconds(0.1f);
		}
		canAnimate = true;
	}
	
	public void getSpeed (float theSpeed) {
		speed = theSpeed;
	}
	
	void Update () {
		float theSpeed = 0;
		if(isAttacking == false) {
		
		if(canAnimate == true && isDead == false) {
		
		// When the character has a parent, its local x scale is divided by the parent's x scale so
		// the width seen in the world stays at xScale. For example, xScale 2 under a parent scaled
		// 4 gives a local scale of 0.5. Zero velocity keeps the last facing.
		if(transform.parent == null) {
			if(controller.velocity.x < 0) {
				if(transform.localScale.x != -xScale) {
					var scale = transform.localScale;
					scale.x = -xScale;
					transform.localScale = scale;
					var splashScale = waterSplash.transform.localScale;
					splashScale.x = -1;
					waterSplash.transform.localScale = splashScale;
				}
			}
			if(controller.velocity.x > 0) {
				if(transform.localScale.x != xScale) {
					var scale = transform.localScale;
					scale.x = xScale;
					transform.localScale = scale;
					var splashScale = waterSplash.transform.localScale;
					splashScale.x = 1;
					waterSplash.transform.localScale = splashScale;
				}
			}
		}
		else {
			if(controller.velocity.x < 0) {
				if(transform.localScale.x != -xScale/transform.parent.transform.localScale.x) {
					var scale = transform.localScale;
					scale.x = -xScale/transform.parent.transform.localScale.x;
					transform.localScale = scale;
					var splashScale = waterSplash.transform.localScale;
					splashScale.x = -1;
					waterSplash.transform.localScale = splashScale;
				}
			}
			if(controller.velocity.x > 0) {
				if(transform.localScale.x != xScale/transform.parent.transform.localScale.x) {
					var scale = transform.localScale;
					scale.x = xScale/transform.parent.transform.localScale.x;
					transform.localScale = scale;
					var splashScale = waterSplash.transform.localScale;
					splashScale.x = 1;
					waterSplash.transform.localScale = splashScale;
				}
			}
		}
		// The first half of jumpTextures holds rising frames and the second half holds falling
		// frames, each advancing 12 frames per second. With 6 textures, rising shows 0 to 2 and
		// falling shows 3 to 5, and the last frame shown is then held. A vertical velocity of
		// exactly 2 matches neither branch.
		if(onRamp == false) {
		if(controller.isGrounded == false) {
			if(controller.velocity.y > 2) {
				jumpCounter += Time.deltaTime*12;
				if(jumpCounter < jumpTextures.Length/2) {
					var j = Mathf.FloorToInt(jumpCounter);
					renderer.material.mainTexture = jumpTextures[j];
				}
			}
		}
		if(controller.isGrounded == false) {
			if(controller.velocity.y < 2) {
				fallCounter += Time.deltaTime*12;
				if(fallCounter < jumpTextures.Length/2) {
					var j1 = Mathf.FloorToInt(fallCounter);
					renderer.material.mainTexture = jumpTextures[j1+jumpTextures.Length/2];
				}
			}
		}
		}
		
		// The absolute horizontal speed. The splash code below also reads it, and it stays 0 while
		// attacking, dead or before animation starts, so the splash stops then.
		theSpeed = controller.velocity.x;
		if(theSpeed < 0) theSpeed *= -1;
		
		// After the character has stood still on the ground for more than 2 s, the second idle
		// frame replaces the first. Pushing keeps the idle frames from showing.
		if(theSpeed == 0 && isPushing == false) {
			idleCounter += Time.deltaTime;
			if(controller.isGrounded == true) {
				if(idleCounter < 2) {
					if(renderer.material.mainTexture != idleTextures[0]) renderer.material.mainTexture = idleTextures[0];
				}
				if(idleCounter > 2) {
					if(renderer.material.mainTexture != idleTextures[1]) renderer.material.mainTexture = idleTextures[1];
				}
			}
		}
		else {
			idleCounter = 0;
		}

		// Landing, or being on a ramp, resets the air counters so the next jump starts from its
		// first frame.
		if(controller.isGrounded == true || onRamp == true) {
		
			jumpCounter = 0;
			fallCounter = 0;
			iJump = 0;
			
			if(theSpeed > 0.5f) {
			
				// At speed 6 with frameRate 8, the counter gains 8 per second. Frame i is shown
				// once the counter passes i, and the cycle wraps when the counter exceeds the
				// frame count.
				counter += Time.deltaTime*theSpeed*(frameRate/6);
				if(counter < runTextures.Length) {
					if(counter > i) {
						if(renderer.material.mainTexture != runTextures[i]) {
							renderer.material.mainTexture = runTextures[i];
							i += 1;
						}
					}
				}
				if(counter > runTextures.Length) {
					counter = 0;
					i = 0;
				}
			}
		}
		}
		}
		// Each attack frame plays once at attackFrameRate, and the last frame is held until the
		// attacked coroutine ends.
		if(isAttacking == true) {
			attackCounter += Time.deltaTime*attackFrameRate;
			if(attackCounter < attackTextures.Length) {
				if(attackCounter > i) {
				if(i < attackTextures.Length) {
					renderer.material.mainTexture = attackTextures[i];
					i += 1;
				}
				}
			}
		}
		
		// While the character is in the water, particles play if it moves faster than 0.25. The
		// sound repeats at most every 0.5 s, and its timer keeps counting even while the character
		// stands still.
		if(canSplash == true) {
			splashCounter += Time.deltaTime;
			if(theSpeed > 0.25f) {
				waterSplash.particleSystem.Play();
				
				if(splashCounter > 0.5f) {
					doSplashSound();
					splashCounter = 0;
				}
			}
			else {
				waterSplash.particleSystem.Stop();
			}
		}
		else {
			waterSplash.particleSystem.Stop();
		}
	}
	
	/// <summary>
	/// Must be started as a coroutine. When it ends, it clears counter and i so the run cycle
	/// restarts from frame 0.
	/// </summary>
	public IEnumerator attacked(float dur) {
		attackCounter = 0;
		isAttacking = true;
		i = 0;
		yield return new WaitForSeconds(dur);
		isAttacking = false;
		counter = 0;
		i = 0;
	}
	/// <summary>
	/// Plays resTextures 0 to 3 once. isDead blocks a second call and stops movement animation, and
	/// nothing here clears it.
	/// </summary>
	public IEnumerator died () {
		if(isDead == false) {
			isDead = true;
			renderer.material.mainTexture = resTextures[0];
			yield return new WaitForSeconds(0.1f);
			renderer.material.mainTexture = resTextures[1];
			yield return new WaitForSeconds(0.1f);
			renderer.material.mainTexture = resTextures[2];
			yield return new WaitForSeconds(0.1f);
			renderer.material.mainTexture = resTextures[3];
		}
	}
	
	/// <summary>
	/// Works only on the ground. It pauses movement animation for 0.3 s so that Update does not
	/// overwrite the eat texture.
	/// </summary>
	public IEnumerator eatAnimation () {
		if(controller.isGrounded == true) {
			canAnimate = false;
			renderer.material.mainTexture = eatTexture;
			yield return new WaitForSeconds(0.3f);
			canAnimate = true;
		}
	}
	
	/// <summary>
	/// Tilts the character by -10 degrees on z. onRamp skips the jump and fall frames and lets run
	/// frames play even when isGrounded is false.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if(other.tag == "Ramp") {
			if(controller.isGrounded == true) {
				onRamp = true;
				var tilt = transform.eulerAngles;
				tilt.z = -10;
				transform.eulerAngles = tilt;
			}
		}
	}
	
	void OnTriggerEnter (Collider other) {
		// Entering a layer 4 trigger enables splashing, emits a burst of 100 particles and plays
		// the sound.
		if(other.collider.gameObject.layer == 4) {
			canSplash = true;
			waterSplash.particleSystem.Emit(100);
			doSplashSound();
		}
		if(other.tag == "pushabletrigger") {
			isPushing = true;
		}
	}
	
	void OnTriggerExit (Collider other) {
		if(other.collider.gameObject.layer == 4) {
			// Lowers the emitter to y -1 for the exit burst, then moves it back to -0.6.
			var wPos = waterSplash.transform.localPosition;
			wPos.y = -1;
			waterSplash.transform.localPosition = wPos;
			waterSplash.particleSystem.Emit(100);
			var wPos1 = waterSplash.transform.localPosition;
			wPos1.y = -0.6f;
			waterSplash.transform.localPosition = wPos1;
			doSplashSound();
			canSplash = false;
		}
		if(other.tag == "Ramp") {
			onRamp = false;
			var tilt = transform.eulerAngles;
			tilt.z = 0;
			transform.eulerAngles = tilt;
		}
		if(other.tag == "pushabletrigger") {
			isPushing = false;
		}
	}
	
	public void doSplashSound() {
		audio.PlayOneShot(waterSound);
	}
	
	/// <summary>
	/// Makes the next airborne phase start from the first jump and fall frames.
	/// </summary>
	public void resetJump () {
		jumpCounter = 0;
		fallCounter = 0;
		iJump = 0;
	}
}
