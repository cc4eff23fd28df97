/*
 * Fades a full-screen texture at the edges of the scene and picks the next scene when a fade-in
 * completes. Start shows the texture and, after one second, fades it out. Each public fade method
 * starts the fade-in, and all but doFade also set a reason flag. When alpha reaches 0.5 the flags
 * choose the scene, with the death scene when no flag is set, and game over deletes the game
 * before returning to the main menu.
 */
using UnityEngine;
using System.Collections;

public class sceneFader : MonoBehaviour {
	bool fadingOut;
	bool fadingIn;
	bool isGameOver;
	bool isPunished;
	bool isFinished;
	bool isEndGame;
	bool deerReturn;
	int saveNum;
	
	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		guiTexture.enabled = true;
		StartCoroutine(fadeInDelay());
	}
	
	void Update () {
		if(!isFinished){
			if(fadingOut){
				Color alphaColor = guiTexture.color;
				// Alpha drops by 0.2 per second, so a fade-out from 0.5 takes 2.5 seconds.
				alphaColor.a = guiTexture.color.a - Time.deltaTime/5;
				guiTexture.color = alphaColor;
				
				if(guiTexture.color.a <= 0)
					fadingOut = false;
			}
			if(fadingIn){
				Color alphaColor = guiTexture.color;
				// Alpha grows by 1/9 per second, so a fade-in from 0 reaches 0.5 after 4.5
				// seconds.
				alphaColor.a = guiTexture.color.a + Time.deltaTime/9;
				guiTexture.color = alphaColor;
				
				if(guiTexture.color.a >= 0.5f){
					fadingIn = false;
					if(!isGameOver && !isPunished && !isEndGame && !deerReturn){
						int darkPowerRank = PlayerPrefs.GetInt("darkPowerRank" + saveNum, 0);
						int lightPowerRank = PlayerPrefs.GetInt("lightPowerRank" + saveNum, 0);
						Application.LoadLevel("deathScene");
					}
					if(isPunished)
						Application.LoadLevel("punish");
					if(isGameOver){
						// isFinished stops Update, so the deleteGame broadcast and the menu load
						// happen only once.
						isFinished = true;
						loadMenu();
					}
					if(isEndGame)
						Application.LoadLevel("prophecy");	
					if(deerReturn)
						Application.LoadLevel("returnDeer");
				}
			}
		}
	}
	
	IEnumerator fadeInDelay(){
		yield return new WaitForSeconds(1);
		fadingOut = true;
	}
	
	public void doFade(){
		fadingIn = true;
		// The deer is reborn as its fawn, at the fawn's place and growth, when one lives; else as
		// the last creature it killed (0 keeps the deer).
		GameObject fawn = GameObject.Find("babyDeer");
		if(fawn){
			fawn.SendMessage("setBlock");
			PlayerPrefs.SetInt("deerType" + saveNum, PlayerPrefs.GetInt("babyType" + saveNum));
		}
		PlayerPrefs.SetInt("reincarnationType" + saveNum, fawn ? 0 : PlayerPrefs.GetInt("lastKill" + saveNum));
	}
	
	public void doEndFade(){
		fadingIn = true;
		isEndGame = true;
	}
	
	public void doPunishFade(){
		fadingIn = true;
		isPunished = true;
	}
	
	public void doDeleteFade(){
		fadingIn = true;
		isGameOver = true;
	}
	
	public void deerReturnFade(){
		fadingIn = true;
		deerReturn = true;		
	}
	
	public void loadMenu(){
		GameObject main = GameObject.Find("Generators/MainTerrain");
		main.BroadcastMessage("deleteGame", SendMessageOptions.DontRequireReceiver); 
		Application.LoadLevel("mainMenu");
	}
}
