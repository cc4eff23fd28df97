/*
 * Runs the final choice screen. After an eight-second delay, the horizontal axis or the left and
 * right keys highlight one of two blocks, and jump or skill confirms the highlighted one.
 * Confirming starts a coroutine that locks further input, messages the human and camera objects,
 * and after two seconds tells the fader to load the chosen scene. Only the deer choice writes save
 * data, keyed by the save slot read at start.
 */
using UnityEngine;
using System.Collections;

public class choiceManager : MonoBehaviour {
	public GameObject deerBlock;
	public GameObject humanBlock;
	public GameObject human;
	public GameObject cam;
	public GameObject fader;
	
	private bool canChoose;
	private bool canMoveLeft = true;
	private bool canMoveRight = true;
	
	private int controllerPos;
	
	private int saveNum;
	
	IEnumerator Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		
		// pause so that the cube rotates randomly before we choose
		yield return new WaitForSeconds(8.0f);
		canChoose = true;
	}
	
	void Update () {
		if(canChoose) {
			if(Input.GetAxis("p1horizontal") < 0 && canMoveLeft) setupDeer();
			
			// Left is re-armed only once the stick returns to centre or right, so holding left
			// calls setupDeer once rather than every frame.
			if(Input.GetAxis("p1horizontal") >= 0) canMoveLeft = true;

			if(Input.GetAxis("p1horizontal") > 0 && canMoveRight) setupHuman();
			
			if(Input.GetAxis("p1horizontal") <= 0) canMoveRight = true;
			
			if(Input.GetButtonDown("key1left")) {
				setupDeer();
			}
			
			if(Input.GetButtonDown("key1right")) {
				setupHuman();
			}
			if(Input.GetButtonDown("p1jump") || Input.GetButtonDown("key1skill")) {
				// controllerPos stays 0 until a side is highlighted, so confirming before any
				// selection does nothing.
				if(controllerPos == 1) StartCoroutine(choseDeer());
				if(controllerPos == 2) StartCoroutine(choseHuman());
			}
		}
	}
	
	public void setupDeer() {
		canMoveLeft = false;
		
		deerBlock.renderer.material.color = new Vector4(1, 1, 1, 1);
		humanBlock.renderer.material.color = new Vector4(0, 0, 0, 1);
		
		controllerPos = 1;
	}
	
	public void setupHuman() {
		canMoveRight = false;
		
		deerBlock.renderer.material.color = new Vector4(0, 0, 0, 1);
		humanBlock.renderer.material.color = new Vector4(1, 1, 1, 1);
		
		controllerPos = 2;
	}
	
	public IEnumerator choseDeer() {
		// This check stops a second confirm from rerunning the sequence while the two-second wait
		// is still in progress.
		if(canChoose) {
			canChoose = false;
			PlayerPrefs.SetInt("deerType" + saveNum, 5);
			PlayerPrefs.SetInt("gameFinished" + saveNum, 1);
			human.BroadcastMessage("doCustomFade", SendMessageOptions.DontRequireReceiver);
			human.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			cam.BroadcastMessage("zoomDeer", SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds(2.0f);
			
			fader.BroadcastMessage("loadDeer", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public IEnumerator choseHuman() {
		if(canChoose) {
			canChoose = false;
			human.BroadcastMessage("doCustomFade", SendMessageOptions.DontRequireReceiver);
			human.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
			cam.BroadcastMessage("zoomHuman", SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds(2.0f);
			
			fader.BroadcastMessage("loadHuman", SendMessageOptions.DontRequireReceiver);
		}
	}
}
