/*
 * Flashes a light and plays a thunder clip at random 6 to 17 second intervals while startParticle
 * has it enabled. doThunder sets lightIntensity, and Update decays it and copies it to the light
 * every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class thunderManager : MonoBehaviour {

	public GameObject thunderLight;
	public AudioClip thunderSound;
	
	private float lightIntensity;
	private float thunderTime;
	private bool usingThunder;
	
	
	public virtual void Start  (){
		 thunderTime = Random.Range(6f, 17f);
	}
	
	public virtual void Update (){

    	if (usingThunder){
    		thunderTime = thunderTime - Time.deltaTime;
    		if (thunderTime <= 0){
    			thunderTime = Random.Range(6f, 17f);
    			 StartCoroutine(doThunder ());
    		}
    	}

		if (lightIntensity > 0){
			// The light fades at 2.5 per second, so the closing 0.6 flash dies out in about 0.24
			// seconds.
			lightIntensity = lightIntensity - (Time.deltaTime*2.5f);
		}

		thunderLight.light.intensity = lightIntensity;
		
		

		
	}
	
	public virtual void startParticle  (){
	 usingThunder = true;
	}
	
	public virtual void stopParticle  (){
		 usingThunder = false;
	}
	public virtual IEnumerator doThunder  (){
		// The condition draws a new bound from 8 to 29 on every check, so the flicker length
		// varies.
		for (int i = 0; i < Random.Range(8, 30); i++){
			lightIntensity = Random.Range(0.3f, 0.6f);
			yield return new WaitForSeconds(0.025f);
		}
		
    	lightIntensity = 0.6f;
    	audio.PlayOneShot(thunderSound);
	}
	
	
}
