/*
 * Each frame eases this GUI texture toward a fixed viewport point while fading its alpha, and
 * destroys the object once it is fully transparent.
 */
using UnityEngine;

public class addItemGUI : MonoBehaviour {
	private float goTime;
	
	void Update () {
		goTime += Time.deltaTime / 4;
		transform.position = Vector3.Lerp(transform.position, new Vector3(.06f, .9f, 0), goTime);
		
		Color tempColor = guiTexture.color;
		tempColor.a = guiTexture.color.a - Time.deltaTime / 3;
		guiTexture.color = tempColor;
		
		if(guiTexture.color.a <= 0) Destroy(gameObject);
	}
}
