/*
 * Fades a GUITexture, or a GUIText when isText is set, in from transparent after startDelay. It
 * then holds it for timeOnScreen seconds, fades it out and destroys the object. Start zeroes alpha
 * and sets fadeIn. Update raises alpha to the target, then starts doFadeOut, whose wait sets
 * fadeOut for Update to lower alpha.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class guiFader : MonoBehaviour {
	
public bool isText;
public float timeOnScreen=4f;
public float fadeSpeed=1f;
public float startDelay;
public bool canFadeOut=true;
private bool fadeIn;
private bool fadeOut;
	
	public IEnumerator  Start (){
	Color c;
	if(isText==false){
		c=this.guiTexture.color;
		c.a = 0;
		this.guiTexture.color=c;
	}else{
		c=this.guiText.color;
		c.a=0;
		this.guiText.color=c;
	}
	
	yield return new WaitForSeconds (startDelay);
	fadeIn=true;
}
	
	public void  Update (){
	if(fadeIn){
		if(isText==false){
			var col1=this.guiTexture.color;
			// Alpha changes by deltaTime*fadeSpeed/2 each frame, so at fadeSpeed 1 it reaches 0.5
			// in one second.
			col1.a=this.guiTexture.color.a+Time.deltaTime/2*fadeSpeed;
			this.guiTexture.color=col1;
			// Textures stop at alpha 0.5, text at 1, which takes two seconds at fadeSpeed 1.
			if(this.guiTexture.color.a>=.5){
				fadeIn=false;
				StartCoroutine("doFadeOut");
			}
		}else{
			var col2=this.guiText.color;
			col2.a=this.guiText.color.a+Time.deltaTime/2*fadeSpeed;
			this.guiText.color=col2;
			if(this.guiText.color.a>=1){
				fadeIn=false;
				StartCoroutine("doFadeOut");
			}
		}
	}
	if(fadeOut){
		if(isText==false){
			var col1=this.guiTexture.color;
			col1.a=this.guiTexture.color.a-Time.deltaTime/2*fadeSpeed;
			this.guiTexture.color=col1;
			if(this.guiTexture.color.a<=0){
				fadeOut=false;
				Destroy(this.gameObject);
			}
		}else{
			var col2=this.guiText.color;
			col2.a=this.guiText.color.a-Time.deltaTime/2*fadeSpeed;
			this.guiText.color=col2;
			if(this.guiText.color.a<=0){
				fadeOut=false;
				Destroy(this.gameObject);
			}
		}
	}
}

	 public IEnumerator  doFadeOut (){
	// With canFadeOut false the component disables itself, Update stops, and the element stays at
	// its faded-in alpha.
	if(canFadeOut){
		yield return new WaitForSeconds (timeOnScreen);
		fadeOut=true;
	}
	else
		enabled=false;
}

}
