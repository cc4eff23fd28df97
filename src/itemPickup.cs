using UnityEngine;
using System.Collections;

/// <summary>
/// Item pickup that reports its id to the GUI, plays an icon animation and removes itself. A relic
/// (a boss's reward) is not kept: it raises the slot's relic stage and power limit instead.
/// </summary>
public class itemPickup : MonoBehaviour {
	public int itemId = 0;
	public bool relic;
	public Texture guiTxtr;
	public GameObject guiAnimation;
	public GameObject takeParticle;
	private GameObject cam;
	private bool canPickup;
	private GameObject target;
	IEnumerator Start () {
		// Deerhead items are removed at once, including spawned clones.
		if(transform.name == "itemDeerhead" || transform.name == "itemDeerhead(Clone)") {
			Destroy(gameObject);
		}
		for (int i = 0; i < GameObject.FindGameObjectsWithTag("pickup").Length; i++) {
			GameObject thePickup = GameObject.FindGameObjectsWithTag("pickup")[i];
			if(thePickup.transform != transform) {
				Physics.IgnoreCollision(thePickup.collider, collider);
			}
		}
		target = GameObject.FindGameObjectWithTag("Player");
		if(target == null) {
			target = GameObject.FindGameObjectWithTag("invisible");
		}
		Physics.IgnoreCollision(target.collider, collider);
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		// The half-second delay keeps a fresh drop from being collected the moment it appears.
		yield return new WaitForSeconds(0.5f);
		canPickup = true;
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" && canPickup == true || other.tag == "invisible" && canPickup == true) {
			canPickup = false;
			GameObject theGUI = GameObject.Find("GUI");
			if(relic) {
				// Each relic is one more for the altars and allows one more power rank from the statues.
				int saveNum = PlayerPrefs.GetInt("saveNum");
				PlayerPrefs.SetInt("relicStage" + saveNum, PlayerPrefs.GetInt("relicStage" + saveNum) + 1);
				PlayerPrefs.SetInt("powerLimit" + saveNum, PlayerPrefs.GetInt("powerLimit" + saveNum) + 1);
				GameObject box = GameObject.Find("tutorialBox");
				if(box != null && PlayerPrefs.GetInt("relicStage" + saveNum) == 1)
					box.SendMessage("setTutorial", new Vector2(11, 0), SendMessageOptions.DontRequireReceiver);
			} else
				theGUI.BroadcastMessage("checkForExisting", itemId, SendMessageOptions.DontRequireReceiver);
			// Converts to 0..1 viewport coordinates, which the GUI animation uses as its position.
			Vector3 vec = cam.camera.WorldToScreenPoint(transform.position); 
			vec.x = vec.x / Screen.width; 
			vec.y = vec.y / Screen.height; 
			vec.z = 0;
			GameObject theAnimation = (GameObject)Instantiate(guiAnimation, vec, Quaternion.Euler(0,0,0));
			theAnimation.transform.guiTexture.texture = guiTxtr;
			Instantiate(takeParticle, transform.position, Quaternion.Euler(0,0,0));
			Destroy(gameObject);
		}
		// Enemies and friendlies pass through pickups instead of taking them.
		if(other.tag == "Enemy" || other.tag == "Friendly") {
			Physics.IgnoreCollision(other.collider, collider);
		}
	}
	
	void alreadyUsed() {
		Destroy(gameObject);
	}
}
