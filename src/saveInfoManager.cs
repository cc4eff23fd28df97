/*
 * Drives one save-slot panel on the menu. It hides itself at start, and turnOnSlot refreshes the
 * text from the slot's PlayerPrefs keys before showing it. updateInfo turns the stored block,
 * growth stage, quest number, finish flag, day count and game mode into labels and a deer picture,
 * or marks the slot Empty. The continue and new-game texts show only when continueInfo is
 * assigned, and the state passed in decides which of them appear.
 */
using UnityEngine;

/// <summary>
/// Shows the summary for the save slot named "Save 1" to "Save 3"; any other name leaves slotNum
/// at 0.
/// </summary>
public class saveInfoManager : MonoBehaviour {
	public GUIText saveNum;
	public GUIText growthText;
	public GUIText progressText;
	public GUIText dayText;
	public GUIText gameTypeText;
	public GUITexture deerImage;
	public Texture[] deerTextures;
	public GUIText continueInfo;
	public GUIText newInfo1;
	public GUIText newInfo2;
	public GUIText warningInfo;
	int slotNum;
	
	void Start () {
		if(transform.name == "Save 1")
			slotNum = 1;
		if(transform.name == "Save 2")
			slotNum = 2;
		if(transform.name == "Save 3")
			slotNum = 3;
					
		turnOffSlot();
	}
	
	public void turnOnSlot(int state){
		updateInfo();
		guiTexture.enabled = true;
		saveNum.enabled = true;
		growthText.enabled = true;
		progressText.enabled = true;
		dayText.enabled = true;
		gameTypeText.enabled = true;
		deerImage.enabled = true;
		// newInfo1, newInfo2 and warningInfo are toggled only behind this check, so they must be
		// assigned whenever continueInfo is. A state other than 0 or 1 shows neither group.
		if(continueInfo != null){
			//saved already
			if(state == 0)
				continueInfo.enabled = true;
			//doesn't exist
			if(state == 1){
				newInfo1.enabled = true;
				newInfo2.enabled = true;
				warningInfo.enabled = true;
			}
		}
	}
	
	public void turnOffSlot(){
		guiTexture.enabled = false;
		saveNum.enabled = false;
		growthText.enabled = false;
		progressText.enabled = false;
		dayText.enabled = false;
		gameTypeText.enabled = false;
		deerImage.enabled = false;
		if(continueInfo != null){
			continueInfo.enabled = false;
			newInfo1.enabled = false;
			newInfo2.enabled = false;
			warningInfo.enabled = false;
		}
	}
	
	public void updateInfo(){
		int playerBlock = PlayerPrefs.GetInt("playerBlock" + slotNum);		
		int growthStage;
		float qNum;
		float progress;
		int finished;
		int days;
		int passive;
		// A block of -1 or 0, which is also the value for a missing key, means the slot holds no
		// game.
		if(playerBlock != 0 && playerBlock != -1){
			saveNum.text = transform.name;
			growthStage = PlayerPrefs.GetInt("deerType" + slotNum);
			if(growthStage == 0)
				growthText.text = "Fawn";
			if(growthStage == 1)
				growthText.text = "Young Teen";
			if(growthStage == 2)
				growthText.text = "Teen";
			if(growthStage == 3)
				growthText.text = "Young Adult";
			if(growthStage == 4)
				growthText.text = "Adult";
			if(growthStage == 5)
				growthText.text = "Elder";
			// growthStage indexes deerTextures directly, so the array needs an entry for every
			// stage that can be stored.
			deerImage.texture = deerTextures[growthStage];
			qNum = PlayerPrefs.GetInt("questNum" + slotNum) - 1;
			if(qNum < 0)
				qNum = 0;
			finished = PlayerPrefs.GetInt("gameFinished" + slotNum);
			if(finished == 0){
				// qNum is a float, so the division keeps fractions. For example, questNum 7 gives
				// qNum 6, and 6 / 13 × 100 ≈ 46.2 is shown as 46%.
				progress = (qNum / (13)) * 100;
				progressText.text = Mathf.RoundToInt(progress) + "% Complete";
			}						
			else
				progressText.text = "100% Complete";
			days = PlayerPrefs.GetInt("days" + slotNum);
			if(days == 1)
				dayText.text = (days) + " Day";
			else
				dayText.text = (days) + " Days";
			passive = PlayerPrefs.GetInt("gameMode" + slotNum);
			if(passive == 0)
				gameTypeText.text = "Normal Mode";
			if(passive == 1)
				gameTypeText.text = "Passive Mode";
		}
		else{
			saveNum.text = "Empty";
			growthText.text = null;
			progressText.text = null;
			dayText.text = null;
			gameTypeText.text = null;
			deerImage.texture = null;
		}	
	}
}
