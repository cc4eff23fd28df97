/*
 * After delay seconds, or sooner on jump, space or left click, fades the GUI texture in and loads
 * loadScene once its alpha passes 0.75.
 */
using UnityEngine;
using System.Collections;

public class cutsceneEnd : MonoBehaviour {
	public float delay = 40.0f;
	public string loadScene;
	private bool canFade = false;
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(delay);
		canFade = true;
	}
	
	void Update() {
		if(canFade == true) {
			Color fadeColor = guiTexture.color;
			// Alpha rises a quarter per second, so from zero the load comes about three seconds
			// in.
			fadeColor.a = guiTexture.color.a + Time.deltaTime / 4;
			guiTexture.color = fadeColor;
			if(guiTexture.color.a > 0.75f) {
				canFade = false;
				loadLevel();
			}
		}
		
		if(Input.GetButtonDown("p1jump") || Input.GetKeyDown("space") || Input.GetMouseButtonDown(0)) {
			canFade = true;
		}
	}
	
	void loadLevel() {
		Application.LoadLevel(loadScene);
	}
}
