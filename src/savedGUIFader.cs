using UnityEngine;
using System.Collections;

/// <summary>
/// Fades in the saved notice and its black backing text, holds it for 2 seconds, then fades it out.
/// </summary>
public class savedGUIFader : MonoBehaviour {
	public GUIText blackText;
	
	bool fadeIn;
	bool fadeOut;
	bool inProgress;
	
	void Start(){
		float saveAlpha = 0;
		Color saveColor = guiText.color;
		saveColor.a = saveAlpha;
		guiText.color = saveColor;
		
		float blackAlpha = 0;
		Color blackColor = blackText.color;
		blackColor.a = blackAlpha;
		blackText.color = blackColor;
	}
	
	void Update () {
			if(fadeIn){
				// At two alpha units per second, the fade in and the fade out each take about half
				// a second.
				float saveAlpha = guiText.color.a + Time.deltaTime*2;
				Color saveColor = guiText.color;
				saveColor.a = saveAlpha;
				guiText.color = saveColor;
				
				// The backing text runs at twice the main alpha, so it reaches full opacity
				// halfway through the fade in.
				float blackAlpha = guiText.color.a * 2;
				Color blackColor = blackText.guiText.color;
				blackColor.a = blackAlpha;
				blackText.guiText.color = blackColor;
				
				if(guiText.color.a >= 1){
					fadeIn = false;
					StartCoroutine(waitForFadeOut());
				}
			}
			if(fadeOut){
				float saveAlpha = guiText.color.a - Time.deltaTime*2;
				Color saveColor = guiText.color;
				saveColor.a = saveAlpha;
				guiText.color = saveColor;
				
				float blackAlpha = guiText.color.a * 2;
				Color blackColor = blackText.guiText.color;
				blackColor.a = blackAlpha;
				blackText.guiText.color = blackColor;
				
				if(guiText.color.a <= 0){
					fadeOut = false;
					inProgress = false;
				}
			}
	}
	
	IEnumerator waitForFadeOut(){
		yield return new WaitForSeconds(2);
		fadeOut = true;
	}
	
	/// <summary>
	/// Requests made during a running fade are ignored until the fade out ends.
	/// </summary>
	public void savedGameFade(){
		if(!inProgress){
			fadeIn = true;
			inProgress = true;
		}
	}	
}
