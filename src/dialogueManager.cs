/*
 * Runs a paged dialogue box: startDialogue groups incoming lines six to a page, fades the box in,
 * waits half a second and calls proceed, which types each page one character at a time through the
 * typeText coroutine. Update reads the confirm buttons and the vertical axis, either finishing the
 * current page at once or advancing, and blinks a down arrow or shows an OK button while waiting.
 * After the last page, or when proceed(false) is called, the box fades out, the player and the
 * object given to finishedObject get a message, and the position may be copied into the save slot.
 * The fields step, isTyping and isTalking are shared by all these paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class dialogueManager : MonoBehaviour {
	
	public GUIText dialogueText;
	public GUITexture downArrow;
	public GUITexture okButton;
	
	public AudioClip dialogueSound;
	
	public GameObject itemBar;
	
	/// <summary>
	/// Pages of up to six lines each; step counts pages shown so far, so the page on screen is
	/// dialogueArray[step-1].
	/// </summary>
	private List<string> dialogueArray;
	private int step;
	private bool isTyping;
	private bool fadeIn;
	private bool fadeOut;
	private bool isTalking;
	private GameObject finishedTarget;
	private float arrowCounter = 0.0f;
	private bool mobilePressed;
	/// <summary>
	/// Latches the stick so one push past 0.75 advances only once; it is cleared when the axis
	/// drops to zero or below.
	/// </summary>
	private bool controllerDown;
	/// <summary>
	/// Stays false until startDialogue's opening wait ends, so input cannot act before the first
	/// page starts typing.
	/// </summary>
	private bool canControl;
	
	//savegame
	private int saveNum;
	
	private GameObject tutBox;
	
	public void Start () {
	
		// saveNum picks the save slot whose keys savePosition reads and writes.
		saveNum = PlayerPrefs.GetInt("saveNum");
	
		downArrow.enabled = false;
		okButton.enabled = false;
	
		// The box and text start fully transparent; the fade code in Update brings them up.
		Color tempColor = guiTexture.color;
		tempColor.a = 0.0f;
		guiTexture.color = tempColor;
		Color tempColor2 = dialogueText.color;
		tempColor2.a = 0;
		dialogueText.color = tempColor2;
		
		tutBox = GameObject.Find("tutorialBox");
	}
	
	public void Update () {
	if (canControl){
		if ((Input.GetButtonDown("key1down") && isTalking) || (Input.GetButtonDown("p1skill") && isTalking)){
			downArrow.enabled = false;
			okButton.enabled = false;
			if (!isTyping){
				proceed(true);
			}
			else{
				// While a page is still typing, the button stops the typing coroutine and shows
				// the whole page at once instead of advancing.
				StopAllCoroutines();
				isTyping = false;
				dialogueText.text = dialogueArray[step-1];
			}
		}
		
		if (Input.GetAxis("p1vertical") > 0.75f && isTalking && !controllerDown){
			controllerDown = true;
			downArrow.enabled = false;
			okButton.enabled = false;
			if (!isTyping){
				proceed(true);
			}
			else{
				StopAllCoroutines();
				isTyping = false;
				dialogueText.text = dialogueArray[step-1];
			}
		}		
		
		if (Input.GetAxis("p1vertical") <= 0)
			controllerDown = false;
		}
		// fade stuff
		
		if (fadeIn == true){
			// Box alpha rises by Time.deltaTime each frame up to 0.5 while text alpha follows at
			// twice that, so both finish together at box 0.5 and text 1; at 60 fps this takes
			// about 30 frames.
			if (!(guiTexture.color.a > 0.5f)){
				Color tempColor = guiTexture.color;
				tempColor.a = guiTexture.color.a + Time.deltaTime;
				guiTexture.color = tempColor;
				Color tempColor2 = dialogueText.color;
				tempColor2.a = guiTexture.color.a * 2;
				dialogueText.color = tempColor2;
				if (guiTexture.color.a >= 0.5f){
					Color tempColor3 = guiTexture.color;
					tempColor3.a = 0.5f;
					guiTexture.color = tempColor3;
					Color tempColor4 = dialogueText.color;
					tempColor4.a = 1f;
					dialogueText.color = tempColor4;
					fadeIn = false;
				}
			}
		}
		
		// Fading out runs the same ramp downward and clamps both alphas to zero.
		if (fadeOut == true){
			if (!(guiTexture.color.a < 0)){
				Color tempColor5 = guiTexture.color;
				tempColor5.a = guiTexture.color.a - Time.deltaTime;
				guiTexture.color = tempColor5;
				Color tempColor6 = dialogueText.color;
				tempColor6.a = guiTexture.color.a * 2;
				dialogueText.color = tempColor6;
				if (guiTexture.color.a <= 0){
					Color tempColor7 = guiTexture.color;
					tempColor7.a = 0.0f;
					guiTexture.color = tempColor7;
					Color tempColor8 = dialogueText.color;
					tempColor8.a = 0.0f;
					dialogueText.color = tempColor8;
					fadeOut = false;
				}
			}
		}
		
		// Every 0.2 seconds after a page finishes typing, the arrow toggles while more pages
		// remain; on the last page the OK button shows instead.
		if (isTalking && !isTyping){
			arrowCounter += Time.deltaTime;
			if (arrowCounter > 0.2f){
				if (step < dialogueArray.Count){
					okButton.enabled = false;
					if (!downArrow.enabled)
						downArrow.enabled = true;
					else
						downArrow.enabled = false;
				}
				else{
					downArrow.enabled = false;
					okButton.enabled = true;
				}
				arrowCounter = 0;
			}
		}
	}
	
	/// <summary>
	/// With true it advances a page or, past the last page, ends the talk and sends stoppedTalking
	/// to finishedTarget; with false it ends at once and sends cutShort instead. Both reset step
	/// and drop the pages, so the next startDialogue starts from scratch.
	/// </summary>
	public void proceed(bool state){
		if (state){
			step += 1;
				// Example with 2 pages: step 1 and 2 type pages 0 and 1, and step 3 falls to the
				// else branch and closes the box.
				if (step <= dialogueArray.Count){
					dialogueText.text = "";
					StartCoroutine(typeText(dialogueArray[step-1]));
				}
				else{
					canControl = false;
					dialogueText.text = null;
					dialogueArray = null;
					step = 0;
					isTyping = false;
					isTalking = false;
					fadeOut = true;
					fadeIn = false;
					// The speaker is found by the Player tag, falling back to the invisible tag.
					GameObject player = GameObject.FindGameObjectWithTag("Player");
					if (player == null)
						player = GameObject.FindGameObjectWithTag("invisible");
					player.SendMessage("stoppedTalking", SendMessageOptions.DontRequireReceiver);
					if (finishedTarget != null)
						finishedTarget.SendMessage("stoppedTalking", SendMessageOptions.DontRequireReceiver);
					savePosition();
				}
		}
		else{
					// Stops this talk's typing, or its opening wait, which would go on to type a page.
					StopAllCoroutines();
					canControl = false;
					dialogueText.text = null;
					dialogueArray = null;
					step = 0;
					isTyping = false;
					isTalking = false;
					fadeOut = true;
					fadeIn = false;
					GameObject player = GameObject.FindGameObjectWithTag("Player");
					if (player == null)
						player = GameObject.FindGameObjectWithTag("invisible");
					player.SendMessage("stoppedTalking", SendMessageOptions.DontRequireReceiver);
					if (finishedTarget != null)
						finishedTarget.SendMessage("cutShort", SendMessageOptions.DontRequireReceiver);
					savePosition();
				}
	}
	
	/// <summary>
	/// Only when the slot's gameMode is 1 are the last recorded player position and block copied
	/// into the save keys, and the GUI object is told to show its saved-game fade.
	/// </summary>
	public void savePosition(){
		int tempMode = PlayerPrefs.GetInt("gameMode" + saveNum);
		if (tempMode == 1){
			PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
			PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
			PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
			
			GameObject tempGUI = GameObject.Find("GUI");
			tempGUI.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public IEnumerator startDialogue(string[] textBlock){
		if (tutBox != null)
			tutBox.SendMessage("forceOff", SendMessageOptions.DontRequireReceiver);
	
		fadeIn = true;
		fadeOut = false;
		isTalking = true;
		isTyping = true;
		
		string tempString = null;
		int counter = 0;
		
		dialogueArray = new List<string>();
		
		// Lines are joined with newlines and a page is closed on every sixth line. Example: 13
		// lines give pages of 6, 6 and 1; 12 lines leave tempString null after the loop.
		for (int i = 0; i < textBlock.Length; i++){
			counter++;
			if (tempString != null)
				tempString = tempString + "\n" + textBlock[i];
			else	
				tempString = textBlock[i];
			
			if (counter == 6){
				counter = 0;
				dialogueArray.Add(tempString);
				tempString = null;
			}
		}
		dialogueArray.Add(tempString);
		
		// Drops the null page left when the line count is a multiple of six; with an empty
		// textBlock no page remains and the first proceed closes the box at once.
		if (dialogueArray[dialogueArray.Count-1] == string.Empty || dialogueArray[dialogueArray.Count-1] == null)
			dialogueArray.RemoveAt(dialogueArray.Count-1);
		
		// isTyping is already true during this wait, so the arrow stays hidden until the first
		// page has finished typing.
		yield return new WaitForSeconds(0.5f);
		
		proceed(true);
		
		canControl = true;
	}
	
	/// <summary>
	/// Types onto the box, which proceed clears for each page.
	/// </summary>
	public IEnumerator typeText(string txt){
	    foreach (char character in txt.ToCharArray()) {
	        dialogueText.text += character;
	        // A sound plays for every character with 0.015 seconds between them, so a
	        // 100-character page takes about 1.5 seconds.
	        audio.PlayOneShot(dialogueSound);
	        yield return new WaitForSeconds(0.015f);
    	}
    	isTyping = false;
    	// If the page was empty nothing was typed, so the next page is requested at once.
    	if (dialogueText.text == ""){
    		isTyping = false;
    		proceed(true);
    	}
	}
	
	/// <summary>
	/// Holds the object that receives stoppedTalking or cutShort when the talk ends; it is kept for
	/// later talks until replaced.
	/// </summary>
	public void finishedObject(GameObject other){
		finishedTarget = other;
	}
}
