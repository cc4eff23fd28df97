/*
 * Fades a light ray in, holds it, then fades it out and destroys it. Start plays lifeSound once
 * and zeroes light intensity and tint alpha. Update raises alphaCounter by deltaTime/6 until it
 * reaches 0.5 after 3 seconds, with intensity at four times alpha, peaking at 2. waitForFade then
 * holds 4 seconds before the matching fade out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class lightrayfader : MonoBehaviour {
	
	public AudioClip lifeSound;
	
	public Light rayLight;
	
	private bool fadeIn = true;
	private bool fadeOut = false;
	
	private float alphaCounter = 0;
	
	public virtual void Start () {
		if(lifeSound != null) {
			audio.PlayOneShot(lifeSound);
		}
		
		rayLight.light.intensity = 0;
		renderer.material.SetColor("_TintColor", new Vector4(0.016f, 0.016f, 0.008f, 0));
	}
	
	public virtual void Update () {
		if(fadeIn == true) {
			alphaCounter += (Time.deltaTime / 6);
			
			rayLight.light.intensity = (alphaCounter * 4);
			
			renderer.material.SetColor("_TintColor", new Vector4(0.016f, 0.016f, 0.008f, alphaCounter));
			
			if(alphaCounter >= 0.5) {
				// Cleared before starting the coroutine so only one waitForFade runs.
				fadeIn = false;
				StartCoroutine(waitForFade());
			}
		}
		
		if(fadeOut == true) {
			alphaCounter -= (Time.deltaTime / 6);
			
			rayLight.light.intensity = (alphaCounter * 4);
			
			renderer.material.SetColor("_TintColor", new Vector4(0.016f, 0.016f, 0.008f, alphaCounter));

			// Alpha can end slightly below zero on the last frame before destruction.
			if(alphaCounter <= 0) {
				fadeOut = false;
				Destroy(gameObject);
			}
		}
	}
	
	public virtual IEnumerator waitForFade () {
		yield return new WaitForSeconds(4);
		
		fadeOut = true;
	}
}
