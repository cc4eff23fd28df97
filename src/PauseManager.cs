/*
 * Runs an in-game pause menu with three entries, resume, menu and quit, driven by keyboard,
 * gamepad buttons and the vertical stick. Pausing freezes time, shows the four textures and
 * broadcasts lockInventory through the parent's hierarchy, and resuming reverses all three. While
 * paused, controllerPos tracks the highlighted entry, updateButtons recolors the textures to
 * match, and a confirm button runs the entry at that position. Going to the menu or quitting first
 * copies the player's position and block into the save keys when the slot is in passive mode.
 */
using UnityEngine;

public class pauseManager : MonoBehaviour {
	public GUITexture resume;
	public GUITexture menu;
	public GUITexture quit;
	public GUITexture darken;
	bool paused;
	/// <summary>
	/// The stick moves the selection once per push. These flags re-arm only when the axis returns
	/// to zero or past it.
	/// </summary>
	bool canMoveDown = true;
	bool canMoveUp = true;
	/// <summary>
	/// Highlighted entry: 0 is resume, 1 is menu and 2 is quit. It is not reset, so it carries over
	/// between pauses.
	/// </summary>
	int controllerPos;
	bool canUse;
	int saveNum;
	
	
	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		resume.enabled = false;
		menu.enabled = false;
		quit.enabled = false;
		darken.enabled = false;
		canUse = true;
	}
	
	
	void Update () {
		if(canUse){
			// Escape or P toggles the pause without calling updateButtons, so the highlight stays
			// as it was last set.
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("p") || Input.GetKeyDown("escape"))
				doPause();
			if(Input.GetButtonDown("p1start")){
				updateButtons();
				doPause();	
			}
			
			if(paused){
				if(Input.GetButtonDown("key1jump")){
					if(controllerPos > 0)
						controllerPos--;
					updateButtons();
				}
				if(Input.GetButtonDown("key1down")){
					if(controllerPos < 2)
						controllerPos++;
					updateButtons();
				}
				// A positive axis moves the selection down the list toward quit. Holding the stick
				// moves it only one step.
				if(Input.GetAxis("p1vertical") > 0 && canMoveDown){
					canMoveDown = false;
					if(controllerPos < 2)
						controllerPos++;						
					updateButtons();
				}
				if(Input.GetAxis("p1vertical") <= 0)
					canMoveDown = true;
				if(Input.GetAxis("p1vertical") < 0 && canMoveUp){
					canMoveUp = false;
					if(controllerPos > 0)
						controllerPos--;						
					updateButtons();
				}
				if(Input.GetAxis("p1vertical") >= 0)
					canMoveUp = true;
				if(Input.GetButtonDown("key1skill") || Input.GetButtonDown("p1jump") || Input.GetKeyDown(KeyCode.Return)){
					if(controllerPos == 0)
						resumeGame();
					if(controllerPos == 1)
						loadMenu();
					if(controllerPos == 2)
						quitGame();					
				}
				// p1power resumes whatever entry is highlighted.
				if(Input.GetButtonDown("p1power"))
					resumeGame();
			}
		}
	}
	
	
	public void doPause(){
		if(!paused){
			// When time is already at 0, the call does nothing and paused stays false.
			if(Time.timeScale != 0){
				Time.timeScale = 0;
				paused = true;
				turnOn();
				transform.parent.BroadcastMessage("lockInventory", SendMessageOptions.DontRequireReceiver);
			}
		}
		else{
			Time.timeScale = 1;
			paused = false;
			turnOff();
			transform.parent.BroadcastMessage("unlockInventory", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void turnOn(){
		resume.enabled = true;
		menu.enabled = true;
		quit.enabled = true;
		darken.enabled = true;		
	}
	
	public void turnOff(){
		resume.enabled = false;
		menu.enabled = false;	
		quit.enabled = false;	
		darken.enabled = false;
	}
	
	public void updateButtons(){
		if(controllerPos == 0){
			// The highlighted texture is grey 0.5 and the others are 0.25, all at half alpha.
			resume.color = new Vector4(.5f,.5f,.5f,.5f);
	   		menu.color = new Vector4(.25f,.25f,.25f,.5f);
	   		quit.color = new Vector4(.25f,.25f,.25f,.5f);			
		}
		if(controllerPos == 1){
			resume.color = new Vector4(.25f,.25f,.25f,.5f);
	   		menu.color = new Vector4(.5f,.5f,.5f,.5f);
	   		quit.color = new Vector4(.25f,.25f,.25f,.5f);				
		}
		if(controllerPos == 2){
			resume.color = new Vector4(.25f,.25f,.25f,.5f);
	   		menu.color = new Vector4(.25f,.25f,.25f,.5f);
	   		quit.color = new Vector4(.5f,.5f,.5f,.5f);		
		}
	}
	
	public void resumeGame(){
		Time.timeScale = 1;
		paused = false;
		turnOff();
		transform.parent.BroadcastMessage("unlockInventory", SendMessageOptions.DontRequireReceiver);	
	}
	
	public void loadMenu(){
		// Only when gameMode is 1 are playerX, playerY and playerBlock copied into the saveX,
		// saveY and saveBlock keys of the current slot.
		int passive = PlayerPrefs.GetInt("gameMode" + saveNum);
		if(passive == 1){
			PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
			PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));	
			PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
		}
		Application.LoadLevel("mainMenu");
	}
	
	public void quitGame(){
		int passive = PlayerPrefs.GetInt("gameMode" + saveNum);
		if(passive == 1){
			PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
			PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));	
			PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
		}
		// Application.Quit is ignored in the editor, so the print is the only visible sign there.
		Application.Quit();
		print("quit happened");
	}
}
