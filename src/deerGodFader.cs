/*
 * Fades a screen overlay from half opacity to clear over about 2.5 seconds, waits delayTime, then
 * fades it back to half and loads loadLevel. Jump, a left click or space skips straight to the
 * fade-out. With an empty loadLevel the overlay only fades in and the scene stays.
 */
using UnityEngine;
using System.Collections;

public class deerGodFader : MonoBehaviour {
	
	public float delayTime = 2f;
	public string loadLevel = "mainLevel";
	private bool fadeIn = true;
	private bool fadeOut = false;

	// Use this for initialization
	void Start () {
		// Resets the time scale, since both fades are driven by Time.deltaTime.
		Time.timeScale = 1;
		Color fadeColor = guiTexture.color;
		fadeColor.a = 0.5f;
		guiTexture.color = fadeColor;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(fadeIn)
		{
			Color fadeColor = guiTexture.color;
			fadeColor.a = guiTexture.color.a - (Time.deltaTime/5);
			guiTexture.color = fadeColor;
			
			if(guiTexture.color.a <= 0)
			{
				fadeIn = false;
				StartCoroutine(doFadeOut());
			}
		}
		
		if(fadeOut)
		{
			Color fadeColor = guiTexture.color;
			fadeColor.a = guiTexture.color.a + (Time.deltaTime/5);
			guiTexture.color = fadeColor;
			
			if(guiTexture.color.a >= 0.5f)
			{
				fadeOut = false;
				if(loadLevel != "")
					Application.LoadLevel(loadLevel);
			}
		}
		
		if(Input.GetButtonDown("p1jump") || Input.GetMouseButtonDown(0) || Input.GetKeyDown("space"))
			if(loadLevel != "")
			{
				fadeIn = false;
				fadeOut = true;
			}
	}
	
	public IEnumerator doFadeOut()
	{
		yield return new WaitForSeconds(delayTime);
		
		if(loadLevel != "")
			fadeOut = true;
	}
}
