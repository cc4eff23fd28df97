using UnityEngine;
using System.Collections;

/// <summary>
/// Fades a material out after a delay, or on message when waitForMessage is set.
/// </summary>
public class delayFade : MonoBehaviour {
	public float delay = 2.0f;
	public float fadeSpeed = 2.0f;
	public bool completeDestroy = true;
	public bool waitForMessage = false;
	private bool canFade = false;

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(delay);
		if(waitForMessage == false) 
			canFade = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(canFade == true) {
			Color fadeColor = renderer.material.color;
			// fadeSpeed is the fade time in seconds from full alpha to zero.
			fadeColor.a = renderer.material.color.a - Time.deltaTime / fadeSpeed;
			renderer.material.color = fadeColor;
			if(renderer.material.color.a <= 0) {
				//check if we want to destroy the entire object on completion
				if(completeDestroy == true) {
					Destroy(gameObject);
				}
				//or if we just want to disable it
				else {
					// Without destroy, the renderer and this script are turned off so the object
					// can stay in the scene.
					renderer.enabled = false;
					enabled = false;
				}
			}
		}
	}
	
	void doCustomFade() {
		canFade = true;
	}
}
