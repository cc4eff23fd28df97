/*
 * Shows a power icon that fades in from transparent to half alpha, holds for two seconds, then
 * drifts toward a fixed point while fading out and destroys itself. It is also destroyed at once
 * on any frame where the game is paused.
 */
using UnityEngine;
using System.Collections;

public class addPowerGUI : MonoBehaviour {
	public Texture[] powerTextures;
	
	private bool fadingIn = true;
	private bool moveFade;
	
	private float goTime;
	
	void Start () {
		Color tempColor = guiTexture.color;
		tempColor.a = 0;
		guiTexture.color = tempColor;
	}
	
	void Update () {
		if(fadingIn) {
			Color tempColor = guiTexture.color;
			tempColor.a = guiTexture.color.a + Time.deltaTime / 3;
			guiTexture.color = tempColor;
			
			if(guiTexture.color.a >= 0.5f) {
				fadingIn = false;
				StartCoroutine(setMoveFade());
			}
		}
		
		if(moveFade) {
			goTime += Time.deltaTime / 4;
			transform.position = Vector3.Lerp(transform.position, new Vector3(.06f, .9f, 0), goTime);
			
			Color tempColor = guiTexture.color;
			tempColor.a = guiTexture.color.a - Time.deltaTime / 3;
			guiTexture.color = tempColor;
			
			if(guiTexture.color.a <= 0) Destroy(gameObject);
		}
		
		if(Time.timeScale == 0) Destroy(gameObject);
	}
	
	public IEnumerator setMoveFade() {
		yield return new WaitForSeconds(2.0f);
		moveFade = true;
	}
	
	/// <summary>
	/// powerType indexes powerTextures directly, so it must lie within the array's bounds.
	/// </summary>
	public void updateIcon(int powerType) {
		guiTexture.texture = powerTextures[powerType];
	}
}
