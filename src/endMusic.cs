/*
 * Once stopMusic is received, lowers the audio volume a quarter per second and destroys the object
 * at zero.
 */
using UnityEngine;

public class endMusic : MonoBehaviour {
	private bool fadeVolume = false;
	// Use this for initialization
	void Start () {
	
	}
	
	void Update() {
		if(fadeVolume == true) {
			audio.volume -= Time.deltaTime / 4;
			if(audio.volume <= 0) {
				Destroy(gameObject);
			}
		}
	}
	
	void stopMusic() {
		fadeVolume = true;
	}
}
