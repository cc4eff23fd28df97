/*
 * Sets the scene's fog end distance each frame. doDay lowers it by 5 per second down to fogMin,
 * and then it climbs back by 5 per second.
 */
using UnityEngine;

//thins the fog in the morning, then lets it slowly return

public class morningFog : MonoBehaviour {
	public float fogMin = 35;
	public float fogMax = 120;
	private bool addFog;
	private bool removeFog = true;
	private float fogAmount = 120;
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		if(addFog == true && !(fogAmount < fogMin)) {
			fogAmount -= Time.deltaTime * 5;		
			if(fogAmount <= fogMin) {
				addFog = false;
				removeFog = true;
			}
		}
		// The climb stops only once fogAmount is above fogMax, so it ends one step past fogMax.
		if(removeFog == true && !(fogAmount > fogMax)) {
			fogAmount += Time.deltaTime * 5;
		}
		RenderSettings.fogEndDistance = fogAmount;
	}
	
	public virtual void  doDay (){
		addFog = true;
		removeFog = false;
	}
}
