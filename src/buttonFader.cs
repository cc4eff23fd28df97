using UnityEngine;

/// <summary>
/// Starts inactive; once enabled, fades alpha down by one unit per second until it reaches minimum.
/// </summary>
public class buttonFader : MonoBehaviour {
	
	public float minimum = 0.075f;
	public float maximum = 0.25f;
	
	// Use this for initialization
	void  Start (){
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void  Update (){
		if(guiTexture.color.a > minimum)
		{
			Color fadeColor = guiTexture.color;
			fadeColor.a = guiTexture.color.a - (Time.deltaTime);
			guiTexture.color = fadeColor;
		}
	}
}
