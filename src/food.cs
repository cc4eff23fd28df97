/*
 * A pickup that the player can eat while a "Player" or "invisible" tagged collider is inside its
 * trigger. Trigger enter and exit set target and canEat. Update calls eatPlant on key1down or when
 * the p1vertical stick is pushed to -0.75 or lower. eatPlant acts only when the save slot's
 * isCarnivore pref is 0: it broadcasts gotFood with healthAmount, spawns particles and destroys
 * the pickup. stoleFood removes the pickup without feeding anyone.
 */
using UnityEngine;

[System.Serializable]
public class food : MonoBehaviour {
	
	// Public
	public int healthAmount = 1;
	public GameObject eatParticles;
	
	// Private
	private bool canEat = false;
	private GameObject target;
	
	private bool mobilePressed = false;
	
	// Attack references
	private GameObject joyIn;
	private GameObject joyOut;
	
	/// <summary>
	/// Read in Start and appended to pref keys, so saveNum 2 makes eatPlant read "isCarnivore2".
	/// </summary>
	private int saveNum;
	
	public virtual void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		
		joyIn = GameObject.Find("GUI/joystickinner");
		joyOut = GameObject.Find("GUI/joystickouter");
	}
	
	public virtual void Update () {
		
		// Basic Controls
		if(Input.GetButtonDown("key1down") || Input.GetAxis("p1vertical") <= -0.75) {
			if(canEat == true) {
				eatPlant(target);
			}
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if(other.tag == "Player" || other.tag == "invisible") {
			target = other.gameObject;
			canEat = true;
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if(other.tag == "Player" || other.tag == "invisible") {
			target = null;
			canEat = false;
		}
	}
	
	public virtual void eatPlant (GameObject other) {
		if(PlayerPrefs.GetInt("isCarnivore"+saveNum) == 0) {
			// DontRequireReceiver lets the broadcast pass silently when nothing on the target
			// handles gotFood.
			other.BroadcastMessage("gotFood", healthAmount, SendMessageOptions.DontRequireReceiver);
			
			if(eatParticles != null) {
				Instantiate(eatParticles, transform.position, Quaternion.Euler(0,0,0));
			}
			
			Destroy(gameObject);
		}
	}
	
	public virtual void stoleFood () {
		if(eatParticles != null) {
			Instantiate(eatParticles, transform.position, Quaternion.identity);
		}
		Destroy(gameObject);
	}
}
