/*
 * When fadeToLoad names a scene, fades the GUI texture in at a third per second and loads that
 * scene once alpha reaches 0.6.
 */
using UnityEngine;

public class fadeThenLoad : MonoBehaviour {
	private bool fadeIn = false;
	private string levelForLoad;
	// Use this for initialization
	void Start () {
	
	}
	
	void Update() {
		if(fadeIn == true) {
			Color fadeColor = guiTexture.color;
			fadeColor.a = guiTexture.color.a + Time.deltaTime / 3;
			guiTexture.color = fadeColor;
			if(guiTexture.color.a >= 0.6f) {
				Application.LoadLevel(levelForLoad);
			}
		}
	}
	
	void fadeToLoad(string level) {
		fadeIn = true;
		levelForLoad = level;
	}
}
