/*
 * Cycles a material's alpha between 0 and 0.5. Start makes it transparent and waits startDelay,
 * then Update fades in. At 0.5, doFadeOut holds timeOnScreen seconds before alpha falls. At 0 it
 * either waits timeOffScreen through doFadeIn to repeat or, with canLoop off, destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class objectFader : MonoBehaviour {
	
	public float timeOnScreen = 4;
	public float timeOffScreen = 4;
	public float startDelay;
	public float fadeTime = 2;
	public bool canLoop = true;
	
	private bool fadeIn = false;
	private bool fadeOut = false;

	public virtual IEnumerator Start () {
		Color startColor = renderer.material.color;
		startColor.a = 0;
		renderer.material.color = startColor;
		yield return new WaitForSeconds(startDelay);
		fadeIn = true;
	}

	public virtual void Update () {
		if(fadeIn == true) {
			Color inColor = renderer.material.color;
			// Alpha gains 1/fadeTime per second, so with fadeTime 2 reaching 0.5 takes one second,
			// not fadeTime.
			inColor.a += (Time.deltaTime / fadeTime);
			renderer.material.color = inColor;
			if(renderer.material.color.a >= 0.5) {
				// Clearing the flag before starting the coroutine keeps a single doFadeOut running
				// per cycle.
				fadeIn = false;
				StartCoroutine(doFadeOut());
			}
		}
		
		if(fadeOut == true) {
			Color outColor = renderer.material.color;
			outColor.a -= (Time.deltaTime / fadeTime);
			renderer.material.color = outColor;
			if(renderer.material.color.a <= 0) {
				fadeOut = false;
				if(canLoop == true) {
					StartCoroutine(doFadeIn());
				} else {
					Destroy(gameObject);
				}
			}
		}
	}
	
	public virtual IEnumerator doFadeOut () {
		yield return new WaitForSeconds(timeOnScreen);
			fadeOut = true;
	}
	public virtual IEnumerator doFadeIn () {
		yield return new WaitForSeconds(timeOffScreen);
			fadeIn = true;
	}
}
