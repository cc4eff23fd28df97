/*
 * Reads the reincarnation type for the current save slot. Whenever the player or an
 * invisible-tagged object enters, it is asked to save. If the type is nonzero, the obelisk
 * activates once: it fades its light up over one second, starts the particles, and after a second
 * tells the GUI to run deerReturnFade.
 */
using UnityEngine;
using System.Collections;

public class obeliskManager : MonoBehaviour {
	public GameObject particleLight;
	public GameObject particles;
	
	private int type;
	
	private bool activated;
	
	private bool fadeLight;
	private float goTime;
	
	private int saveNum;
	
	void Start() {
		saveNum = PlayerPrefs.GetInt("saveNum");
		type = PlayerPrefs.GetInt("reincarnationType" + saveNum);
		
		particleLight.light.intensity = 0;
	}
	
	void Update() {
		if(fadeLight) {
			goTime += Time.deltaTime;
			particleLight.light.intensity = Mathf.Lerp(0, 1.0f, goTime);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" || other.tag == "invisible") {
			if(type != 0 && !activated) StartCoroutine(doActivation());
			other.BroadcastMessage("savePassiveGame", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public IEnumerator doActivation() {
		activated = true;
		fadeLight = true;
		particles.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.0f);
		
		GameObject fader = GameObject.Find("GUI");
		fader.BroadcastMessage("deerReturnFade", SendMessageOptions.DontRequireReceiver);
	}
}
