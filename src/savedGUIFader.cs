/*
 * Flashes this object's GUIText together with blackText. savedGameFade starts a fade-in, then a
 * two-second hold, then a fade-out, and further calls are ignored until the fade-out ends.
 */
using UnityEngine;
using System.Collections;

public class savedGUIFader : MonoBehaviour {
	public GUIText blackText;
	
	bool fadeIn;
	bool fadeOut;
	bool inProgress;
	
	void Start(){
		Color saveColor = guiText.color;
		saveColor.a = 0;
		guiText.color = saveColor;
		
		Color blackColor = blackText.color;
		blackColor.a = 0;
		blackText.color = blackColor;
	}
	
	void Update () {
			if(fadeIn){
				Color saveColor = guiText.color;
				// Alpha rises by 2 per second, so a fade takes about half a second. blackText runs
				// at twice that alpha, so it reaches full strength about halfway through.
				saveColor.a = guiText.color.a + Time.deltaTime*2;
				guiText.color = saveColor;
				
				Color blackColor = blackText.guiText.color;
				blackColor.a = guiText.color.a * 2;
				blackText.guiText.color = blackColor;
				
				if(guiText.color.a >= 1){
					fadeIn = false;
					StartCoroutine(waitForFadeOut());
				}
			}
			if(fadeOut){
				Color saveColor = guiText.color;
				saveColor.a = guiText.color.a - Time.deltaTime*2;
				guiText.color = saveColor;
				
				Color blackColor = blackText.guiText.color;
				blackColor.a = guiText.color.a * 2;
				blackText.guiText.color = blackColor;
				
				if(guiText.color.a <= 0){
					fadeOut = false;
					inProgress = false;
				}
			}
	}
	
	IEnumerator waitForFadeOut(){
		// WaitForSeconds uses scaled time, so the hold stretches with Time.timeScale.
		yield return new WaitForSeconds(2);
		fadeOut = true;
	}
	
	public void savedGameFade(){
		if(!inProgress){
			fadeIn = true;
			inProgress = true;
		}
	}	
}
