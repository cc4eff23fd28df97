/*
 * Raises the audio volume to 1 over fadeTime seconds, then disables itself.
 */
using UnityEngine;

public class fadeInMusic : MonoBehaviour {
	public float fadeTime = 2.0f;
	void Start () {
	
	}
	
	void Update() {
		audio.volume += Time.deltaTime / fadeTime;
		if(audio.volume >= 1) {
			audio.volume = 1;
			enabled = false;
		}
	}
}
