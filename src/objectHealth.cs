/*
 * A breakable object with health, item drops and a touch-triggered destruction path. gotHit counts
 * only when needsRazorHoof is off and either the save slot has dashPower or needsDash is off;
 * razorHit, turtleBite and projectileHit reach reduceHealth more directly. At zero health it
 * disables its collider, spawns deathPrefab, flings random itemDrop entries, may shake the camera,
 * and destroys itself. With destroyOnTouch set, a touch instead runs delay and then destroy, which
 * hides the renderer and drops items after dropDelay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class objectHealth : MonoBehaviour {
	
	// Public
	public int health = 1;
	public bool needsDash = true;
	public bool needsRazorHoof;
	public bool destroyOnTouch;
	public float destroyDelay = 1;
	public GameObject deathPrefab;
	public GameObject[] itemDrop;
	public float dropDelay;
	public bool useDropLimit = true;
	public int dropLimit = 2;
	public bool useCameraShake;
	
	private bool cantUse = false;
	private int saveNum;
	
	public virtual void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		
		if(useDropLimit == true) {
			// The int Random.Range excludes its max, so dropLimit 2 becomes 0, 1 or 2 before luck
			// is added.
			dropLimit = Random.Range(0,dropLimit+1);
		} else {
			// Each drop still picks a random entry, so repeats can occur even at full length.
			dropLimit = itemDrop.Length;
		}
	}
	
	public virtual void gotHit (int amount) {
		if(needsRazorHoof == false) {
			if(PlayerPrefs.GetInt("dashPower"+saveNum) != 0 || needsDash == false) {
				reduceHealth(amount);
			}
		}
	}
	
	public virtual void razorHit (int amount) {
		reduceHealth(amount);
	}
	
	public virtual void reduceHealth (int amount) {
		health -= amount;

		if(health <= 0) {
			int randomLuck = 0;
			
			if(useDropLimit == true) {
				randomLuck = PlayerPrefs.GetInt("luck"+saveNum);
			}
			
			// After alreadyUsed, a limited drop gives nothing, luck included.
			if(cantUse == true && useDropLimit == true) {
				dropLimit = 0;
				randomLuck = 0;
			}
		
			if(collider != null) {
				collider.enabled = false;
			}
		
			Instantiate(deathPrefab, transform.position, Quaternion.Euler(0,0,0));
		
			// dropLimit 1 plus luck 2 spawns three items, each chosen independently.
			for(int i = 0; i < (dropLimit + randomLuck) ; i++) {
				if(itemDrop.Length > 0) {
					// Drops fly at x speed -14 to 14 and upward speed 10 to 22, with no z motion.
					Vector3 randVel = new Vector3(Random.Range(-14f, 14f), Random.Range(10f, 22f), 0);
					int randItem = Random.Range(0, itemDrop.Length);
				
					GameObject drop = (GameObject)Instantiate(itemDrop[randItem], transform.position, Quaternion.Euler(0,0,0));
				
					drop.transform.rigidbody.velocity = randVel;
				}
			}
			
			if(useCameraShake == true) {
				GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
				cam.BroadcastMessage("startShaking", 0.33f, SendMessageOptions.DontRequireReceiver);
			}
			
			Destroy(gameObject);
		}
	}
	
	public virtual void projectileHit (int amount) {
		// Clearing needsDash is permanent, so later gotHit calls also count without dash power.
		needsDash = false;
		gotHit(amount);
	}
	
	public virtual IEnumerator destroy () {
		// Luck is added here whatever useDropLimit is, and alreadyUsed is not checked.
		int luck = PlayerPrefs.GetInt("luck"+saveNum);
		
		if(collider != null) {
			collider.enabled = false;
		}
		
		Instantiate(deathPrefab, transform.position, Quaternion.Euler(0,0,0));
		
		if(useCameraShake == true) {
			GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
			cam.BroadcastMessage("startShaking", 0.33f, SendMessageOptions.DontRequireReceiver);
		}
		
		if(renderer != null) {
			// Hiding rather than destroying keeps the object alive through dropDelay so drops
			// spawn at its position.
			renderer.enabled = false;
		}
	
		yield return new WaitForSeconds(dropDelay);
		
		for(int i = 0; i < (dropLimit + luck) ; i++) {
			if(itemDrop.Length > 0) {
				Vector3 randVel = new Vector3(Random.Range(-14f, 14f), Random.Range(10f, 22f), 0);
				int randItem = Random.Range(0, itemDrop.Length);
				
				GameObject drop = (GameObject)Instantiate(itemDrop[randItem], transform.position, Quaternion.Euler(0,0,0));
				
				if(drop.transform.rigidbody != null && drop.transform.rigidbody.isKinematic == false) {
					drop.transform.rigidbody.velocity = randVel;
				}
			}
		}
		
		Destroy(gameObject);
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" || other.tag == "invisible") {
			if(destroyOnTouch == true) {
				// Cleared first so repeated entries start the delay only once.
				destroyOnTouch = false;
				StartCoroutine(delay());
			}
		}
	}
	
	public virtual void turtleBite () {
		// Subtracting the current health always leaves exactly zero, so this always takes the
		// death path.
		reduceHealth(health);
	}
	
	public virtual IEnumerator delay () {
		yield return new WaitForSeconds(destroyDelay);
		
		StartCoroutine(destroy());
	}
	
	public virtual void alreadyUsed () {
		cantUse = true;
	}
}
