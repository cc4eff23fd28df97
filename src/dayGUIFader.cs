/*
 * Shows a "Day N" caption that fades in over about three seconds, holds for two, then fades out,
 * while blackText copies its text. The day count is read from PlayerPrefs for the current save in
 * Start. Each addDay call increments that count, saves it and starts the sequence.
 */
using UnityEngine;
using System.Collections;

public class dayGUIFader : MonoBehaviour {
	
	public GUIText blackText;
	
	private bool fadeIn = false;
	private bool fadeOut = false;
	private int dayAmount;
	private int saveNum;

	// Use this for initialization
	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		dayAmount = PlayerPrefs.GetInt("days" + saveNum);
		
		Color textColor = guiText.color;
		textColor.a = 0f;
		guiText.color = textColor;
		Color blackColor = blackText.color;
		blackColor.a = 0f;
		blackText.color = blackColor;
	}
	
	// Update is called once per frame
	void Update () {
		if(fadeIn)
		{
			Color textColor = guiText.color;
			textColor.a = guiText.color.a + (Time.deltaTime/3);
			guiText.color = textColor;
			
			Color blackColor = blackText.guiText.color;
			// blackText follows the main text at a third of its alpha, so it peaks at about 0.33.
			blackColor.a = guiText.color.a/3;
			blackText.guiText.color = blackColor;
			
			if(guiText.color.a >= 1f)
			{
				fadeIn = false;
				StartCoroutine(waitForFadeOut());
			}
		}
		
		if(fadeOut)
		{
			Color textColor = guiText.color;
			textColor.a = guiText.color.a - (Time.deltaTime/3);
			guiText.color = textColor;
			
			Color blackColor = blackText.guiText.color;
			blackColor.a = guiText.color.a/3;
			blackText.guiText.color = blackColor;
			
			if(guiText.color.a <= 0)
				fadeOut =false;
		}
	}
	
	public void addDay()
	{
		dayAmount++;
		PlayerPrefs.SetInt("days" + saveNum, dayAmount);
		guiText.text = "Day " + dayAmount;
		blackText.text = guiText.text;
		fadeIn = true;
	}
	
	public IEnumerator waitForFadeOut()
	{
		yield return new WaitForSeconds(2f);
		fadeOut = true;
	}
}
