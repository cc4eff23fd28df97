/*
 * Makes an object a talker: when the player is inside its trigger and presses the down button or
 * pushes the stick, it sends its lines to the object named dialogueBox and tells the player that
 * talking has started. Start reads the saved quest number and stage to decide whether the first
 * dialogue is still available; otherwise only postDialogue is used. When the dialogue box later
 * sends stoppedTalking, this object may spawn an item, broadcast a message or stop offering its
 * first dialogue. It also flips its scale to face the player.
 */
using UnityEngine;
using System.Collections;

public class dialogueOnly : MonoBehaviour {
	
	public int questId;
	public int questStage;
	
	public string itemString;
	public string[] dialogue;
	public GameObject itemAfterTalking;
	public string messageAfterTalking;
	public bool getOnlyOnce;
	public bool talkOnlyOnce;
	public string[] postDialogue;
	public AudioClip itemSound;
	public GameObject itemParticle;
	
	private bool playerHere;
	private bool isTalking;
	private bool isCompleted;
	private GameObject target;
	private float origX;
	/// <summary>
	/// Holds the saved flag for itemString read at talk time; 1 means the first dialogue was
	/// already done, and stoppedTalking branches on it.
	/// </summary>
	private int state;
	private bool canTalk = true;
	private bool mobilePressed;
	
	//savegame
	private int saveNum;
	
	public void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		
		origX = transform.localScale.x;
		// The first dialogue needs a nonzero questId and questStage, and is then turned off only
		// when the saved quest is at or past questId and its stage is past questStage. Example:
		// questId 2 and questStage 1 with saved quest 3, stage 2 turn it off; a saved stage of 1
		// keeps it on.
		if (questId != 0){
			if (questStage != 0){
				int questNum;
				int questState;
				
				questNum = PlayerPrefs.GetInt("questNum" + saveNum);
				questState = PlayerPrefs.GetInt("questStage" + saveNum);
				
				if (questNum >= questId){
					if (questState > questStage){
						itemAfterTalking = null;
						canTalk = false;
					}
				}
			}
			else{
				itemAfterTalking = null;
				canTalk = false;
			}
		}
		else{
			itemAfterTalking = null;
			canTalk = false;
		}
	}
	
	public void Update () {
	
		// isTalking blocks a new talk until stoppedTalking or cutShort clears it.
		if ((Input.GetButtonDown("key1down") && playerHere && !isTalking) || ((Input.GetAxis("p1vertical") > 0.75f) && playerHere && !isTalking))
			setupDialogue();
		
		// target faced
		
		if (target != null){
			// Scale x becomes -origX when the target is to the left and origX otherwise.
			if (!(target.transform.position.x >= transform.position.x)){
				Vector3 tempNewScale = transform.localScale;
				tempNewScale.x = -origX;
				transform.localScale = tempNewScale;
			}
			else{
				Vector3 tempNewScale2 = transform.localScale;
				tempNewScale2.x = origX;
				transform.localScale = tempNewScale2;
			}
		}
	}
	
	public void setupDialogue(){
	
	if (canTalk){
		isTalking = true;
	
		// If the saved flag for itemString is not 1, the first dialogue plays and the quest number
		// and stage are saved; otherwise postDialogue plays.
		if (itemString != null){
			state = PlayerPrefs.GetInt(itemString + saveNum);
			
			if (state != 1){
				sendFirstDialogue();
				
				PlayerPrefs.SetInt("questNum" + saveNum, questId);
				PlayerPrefs.SetInt("questStage" + saveNum, questStage);
			}
			else
				sendPostDialogue();
		}
		
	}
	else{
		isTalking = true;
		
		// With no postDialogue, isTalking is cleared again so a later press is tried anew.
		if (postDialogue.Length != 0){
			sendPostDialogue();
		}
		else
			isTalking = false;
	}
		
	}
	
	public void sendFirstDialogue(){
		GameObject dialogueBox = GameObject.Find("dialogueBox");
		dialogueBox.SendMessage("startDialogue", dialogue, SendMessageOptions.DontRequireReceiver);
		dialogueBox.SendMessage("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
		// target is set in OnTriggerEnter, which has to have run before any talk.
		target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
	}
	
	public void sendPostDialogue(){
		GameObject dialogueBox = GameObject.Find("dialogueBox");
		dialogueBox.SendMessage("startDialogue", postDialogue, SendMessageOptions.DontRequireReceiver);
		dialogueBox.SendMessage("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnTriggerEnter(Collider other){
		if (other.tag == "Player" || other.tag == "invisible"){
			// Tells this object and its children which player is present.
			BroadcastMessage("playerTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
			target = other.gameObject;
			playerHere = true;
		}
	}
	
	public void OnTriggerExit(Collider other){
		if (other.tag == "Player" || other.tag == "invisible"){
			playerHere = false;
		}
	}
	
	/// <summary>
	/// Answers stoppedTalking from the dialogue box after a full talk; a state of 0 means the flag
	/// was not set at talk time, so the item and message are given, while 1 ends the first dialogue
	/// and broadcasts deleteKey.
	/// </summary>
	public IEnumerator stoppedTalking(){
	
		yield return new WaitForSeconds(0.1f);
	
		isTalking = false;
		
		if (state == 0){
			if (itemAfterTalking != null)
		 		spawnItem();
		 	if (messageAfterTalking != string.Empty)
				doMessage();
		}
		if (state == 1){
			canTalk = false;
			BroadcastMessage("deleteKey", SendMessageOptions.DontRequireReceiver);
		}
		// Talked to once, it says only postDialogue from now on, which gives nothing.
		if (talkOnlyOnce){
			canTalk = false;
			itemAfterTalking = null;
			messageAfterTalking = string.Empty;
		}
	}
	
	/// <summary>
	/// Plays the sound and particle when set, spawns the item at this spot, and with getOnlyOnce
	/// clears it so later talks spawn nothing.
	/// </summary>
	public void spawnItem(){
		if (itemSound != null && audio != null)
			audio.PlayOneShot(itemSound);
		if (itemParticle != null)
			Instantiate(itemParticle, transform.position, Quaternion.Euler(0,0,0));
		Instantiate(itemAfterTalking, transform.position, Quaternion.Euler(0,0,0));
		if (getOnlyOnce)
			itemAfterTalking = null;
	}
	
	public void doMessage(){
		// messageAfterTalking is a method name broadcast to this object and its children; with
		// getOnlyOnce it is sent only once.
		BroadcastMessage(messageAfterTalking, SendMessageOptions.DontRequireReceiver);
		if (getOnlyOnce)
			messageAfterTalking = string.Empty;
	}
	
	/// <summary>
	/// Only frees the talker again; no item or message is given.
	/// </summary>
	public void cutShort(){
		isTalking = false;
	}
}
