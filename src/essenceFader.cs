using UnityEngine;

/// <summary>
/// The screen overlay a door covers its move with: fastFadeIn covers the screen in a quarter of a
/// second and fastFadeOut uncovers it as fast.
/// </summary>
public class essenceFader : MonoBehaviour {
	bool fadingIn;
	bool fadingOut;
	
	void Start () {
		Color startColor = guiTexture.color;
		startColor.a = 0;
		guiTexture.color = startColor;
	}
	
	void Update () {
		if(fadingIn){
			// Covered at half alpha, as the other screen faders, reached at two units a second.
			Color alphaColor = guiTexture.color;
			alphaColor.a = guiTexture.color.a + Time.deltaTime*2;
			guiTexture.color = alphaColor;
			if(guiTexture.color.a >= 0.5f)
				fadingIn = false;
		}
		if(fadingOut){
			Color alphaColor = guiTexture.color;
			alphaColor.a = guiTexture.color.a - Time.deltaTime*2;
			guiTexture.color = alphaColor;
			if(guiTexture.color.a <= 0)
				fadingOut = false;
		}
	}
	
	public void fastFadeIn(){
		fadingIn = true;
		fadingOut = false;
	}
	
	public void fastFadeOut(){
		fadingOut = true;
		fadingIn = false;
	}
}
