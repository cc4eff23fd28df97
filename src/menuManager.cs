//This script manages the Menu screen.

using UnityEngine;
using System.IO;
using System.Xml;

/// <summary>
/// Drives the title menu as a set of screens selected by flags: the main button list (usingMenu),
/// the three save slots (continueMode or newGameMode), and the game-mode choice (choosingMode).
/// Input in Update is routed only to whichever flags are set, and the methods below switch between
/// screens by flipping those flags and showing or hiding the matching GUITextures.
/// </summary>
public class menuManager : MonoBehaviour {
	
	/// <summary>
	/// Scene handed to the fader when an existing save is continued; startLevelName is used instead
	/// when a fresh game is created.
	/// </summary>
	public string loadLevelName = "mainLevel";
	public string startLevelName = "nightScene";
	
	//Common variables
	private Texture blankGfx;
	
	public GameObject continueButton;
	public GameObject newGameButton;
	public GameObject optionsButton;
	public GameObject quitButton;
	public GameObject fader;
	/// <summary>
	/// Index of the highlighted main button: 0 Continue, 1 New Game, 2 Options, 3 Quit, clamped
	/// between posLimit and 3 by Update.
	/// </summary>
	private int controllerPos;
	private int playerBlock;
	private float startTimer;
	
	public GameObject options;
	public GUITexture title;
	
	//Controller cooldowns
	private bool canMoveUp = true;
	private bool canMoveDown = true;
	private bool canMoveLeft = true;
	private bool canMoveRight = true;
	
	private int posLimit;
	
	//Menus
	private bool usingMenu = true;
	private bool usingSaveSlots;
	
	//Save Slots
	private int saveSlotPos = 1;
	public GameObject saveSlot1;
	public GameObject saveSlot2;
	public GameObject saveSlot3;
	public Texture saveWhite;
	public Texture saveBlue;
	
	private bool continueMode;
	private bool newGameMode;
	
	/// <summary>
	/// Slot picked on the slot screen, remembered so the game-mode choice that follows knows which
	/// slot's keys to write.
	/// </summary>
	private int chosenSlot;
	private bool choosingMode;
	
	//Choose
	public GUITexture normalButton;
	public GUITexture easyButton;
	/// <summary>
	/// 1 means normal, 2 means the second mode; it is stored as choosePos-1, so the saved gameMode
	/// value is 0 or 1.
	/// </summary>
	private int choosePos = 1;
	
	
	/// <summary>
	/// Runs once when the menu scene starts.
	/// </summary>
	public void Start() {
		//Set framerate
		Application.targetFrameRate = 60;
		
		//Start time in normal gameplay
		Time.timeScale = 1.0f;
		
		// The mode buttons are hidden at start so that only the main menu is live.
		turnOffChoose();
		
	}
		
	/// <summary>
	/// Polls every input each frame and dispatches by the active screen flags; pressing confirm
	/// only shows a pressed look, and the action happens on release.
	/// </summary>
	public void Update(){
		
		// Button down only changes colours (alpha 0.25 pressed look); nothing changes state here,
		// so the checks can run in any order.
		if(Input.GetButtonDown("p1jump") || Input.GetButtonDown("key1skill") || Input.GetKeyDown(KeyCode.Return)) {
			
			if(choosingMode == true) selectedChoose();
			
			if(usingMenu == true) selectedButton();
			
			if(continueMode == true || newGameMode == true) selectedSave();
			
		}
			
		// Order matters on release: choosingMode is checked before the slot screen and the slot
		// screen before the main menu, because each action turns on the next screen's flag. For
		// example, releasing on New Game sets newGameMode, but the slot check has already been
		// skipped this frame, so one release cannot also pick a slot.
		if(Input.GetButtonUp("p1jump") || Input.GetButtonUp("key1skill") || Input.GetKeyUp(KeyCode.Return)) {
			
			if(choosingMode == true) {
			
				updateChoose();
			
				// The mode is written under a per-slot key before newGame runs, e.g. slot 2 with
				// choosePos 2 stores gameMode2 = 1.
				PlayerPrefs.SetInt ("gameMode"+chosenSlot, choosePos-1);
				
				newGame(chosenSlot);
				
			}
			
			// The slot handler runs before the menu check; the menu handler sets continueMode or
			// newGameMode, and its order after this line keeps one release from also choosing a
			// slot.
			if(continueMode == true || newGameMode == true) choseSlot(saveSlotPos);
			
			if(usingMenu == true) {
			
				updateSelected();
				
				if(controllerPos == 0) useContinueMode();
				
				if(controllerPos == 1) useNewGameMode();
				
				if(controllerPos == 2) {
					// The options object shows itself through a broadcast; the title is hidden
					// too, so the menu only returns when something calls turnOnMenu.
					options.BroadcastMessage("turnOnOptions", SendMessageOptions.DontRequireReceiver);
					turnOffMenu(false);
				}
				
				if(controllerPos == 3) Application.Quit();
				
			}
			
		}
	
		// A negative vertical axis moves the cursor up, which lowers the index; the same step is
		// repeated below for the key1jump button so keyboard and stick agree.
		if (Input.GetAxis ("p1vertical") < 0 && canMoveUp) {
			
			canMoveUp = false;
			
			if(choosingMode == true) {
				if(choosePos > 1) choosePos--;
				updateChoose();
			}
		
			if(usingMenu == true) {
				if(controllerPos > posLimit) controllerPos--;
				updateSelected();
			}
			
		}
		
		if(Input.GetButtonDown("key1jump")) {
			
			if(choosingMode == true) {
				if(choosePos > 1) choosePos--;
				updateChoose();
			}
			
			if(usingMenu == true) {
				if(controllerPos > posLimit) controllerPos--;
				updateSelected();
			}
			
		}
		
		
		// Re-arms the up latch once the stick is centred or pushed the other way.
		if (Input.GetAxis ("p1vertical") >= 0) {
			canMoveUp = true;
		}
		
		// A positive vertical axis moves down, raising the index up to 3 on the menu or 2 on the
		// mode choice.
		if (Input.GetAxis ("p1vertical") > 0 && canMoveDown) {
			
			canMoveDown = false;
			
			if(choosingMode == true) {
				if(choosePos < 2) choosePos++;
				updateChoose();
			}
		
			if(usingMenu == true) {
				if(controllerPos < 3) controllerPos++;
				updateSelected();
			}
			
		}
		
		
		if(Input.GetButtonDown("key1down")) {
			
			if(choosingMode == true) {
				if(choosePos < 2) choosePos++;
				updateChoose();
			}
		
			if(usingMenu == true) {
				if(controllerPos < 3) controllerPos++;
				updateSelected();
			}
			
		}
		
		
		if (Input.GetAxis ("p1vertical") <= 0) {
			canMoveDown = true;
		}
		
		// Escape and p1power both back out: from the slot screen to the menu, or from the mode
		// choice (hiding its buttons first) to the menu. The main menu itself ignores them.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			
			if(continueMode == true || newGameMode == true) backToMenu();
			
			if(choosingMode == true) {
				turnOffChoose();
				backToMenu();
			}
			
		}
		
		if(Input.GetButtonDown("p1power")) {
			
			if(continueMode == true || newGameMode == true) backToMenu();
			
			if(choosingMode == true) {
				turnOffChoose();
				backToMenu();
			}
			
		}
		
		
		// Horizontal input moves between save slots only while a slot screen is up, using the same
		// latch scheme as the vertical axis.
		if (Input.GetAxis ("p1horizontal") < 0 && canMoveLeft) {
			
			canMoveLeft = false;
			
			if(continueMode == true || newGameMode == true) {
				if(saveSlotPos > 1) saveSlotPos--;
				updateSavePos();
			}
			
		}
		
		if(Input.GetButtonDown("key1left")) {
			
			if(continueMode == true || newGameMode == true) {
				if(saveSlotPos > 1) saveSlotPos--;
				updateSavePos();
			}
			
		}
		
		if (Input.GetAxis ("p1horizontal") >= 0) {
			canMoveLeft = true;
		}
		
		if (Input.GetAxis ("p1horizontal") > 0 && canMoveRight) {
			
			canMoveRight = false;
			
			if(continueMode == true || newGameMode == true) {
				if(saveSlotPos < 3) saveSlotPos++;
				updateSavePos();
			}
			
		}
		
		if(Input.GetButtonDown("key1right")) {
			
			if(continueMode == true || newGameMode == true) {
				if(saveSlotPos < 3) saveSlotPos++;
				updateSavePos();
			}
			
		}
		
		if (Input.GetAxis ("p1horizontal") <= 0) {
			canMoveRight = true;
		}

	}
	
	
	/// <summary>
	/// Selects a mode by name and starts the game at once, writing the same gameMode values as the
	/// release handler: "normal" stores 0 and "passive" stores 1; any other name does nothing.
	/// </summary>
	public void gameModeSelected(string name) {
		
		if(name == "normal") {
			
			choosePos = 1;
			updateChoose();
			
			PlayerPrefs.SetInt ("gameMode"+chosenSlot, 0);
				
			newGame(chosenSlot);
			
		}
		
		if(name == "passive") {
			
			choosePos = 2;
			updateChoose();
			
			PlayerPrefs.SetInt ("gameMode"+chosenSlot, 1);
				
			newGame(chosenSlot);
			
		}
		
	}
	
	
	/// <summary>
	/// Opens the slot screen for loading; the title stays visible and each slot receives 0 with
	/// turnOnSlot, where useNewGameMode sends 1.
	/// </summary>
	public void useContinueMode() {
	
		turnOffMenu(true);
		
		continueMode = true;
		newGameMode = false;
		
		saveSlot1.SendMessage("turnOnSlot", 0, SendMessageOptions.DontRequireReceiver);
		saveSlot2.SendMessage("turnOnSlot", 0, SendMessageOptions.DontRequireReceiver);
		saveSlot3.SendMessage("turnOnSlot", 0, SendMessageOptions.DontRequireReceiver);
		
	}
	
	
	public void useNewGameMode() {
	
		turnOffMenu(true);
		
		continueMode = false;
		newGameMode = true;
		
		saveSlot1.SendMessage("turnOnSlot", 1, SendMessageOptions.DontRequireReceiver);
		saveSlot2.SendMessage("turnOnSlot", 1, SendMessageOptions.DontRequireReceiver);
		saveSlot3.SendMessage("turnOnSlot", 1, SendMessageOptions.DontRequireReceiver);
		
	}
	
	
	/// <summary>
	/// Leaves the slot screen; the turnOffSlot messages do not require a receiver, so a slot
	/// without that method does not raise an error.
	/// </summary>
	public void backToMenu() {
	
		turnOnMenu();
		
		continueMode = false;
		newGameMode = false;
		
		saveSlot1.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
		saveSlot2.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
		saveSlot3.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
		
	}
	
	
	
	public void turnOnMenu() {
		
		usingMenu = true;
		
		continueButton.guiTexture.enabled = true;
		newGameButton.guiTexture.enabled = true;
		optionsButton.guiTexture.enabled = true;
		quitButton.guiTexture.enabled = true;
		title.guiTexture.enabled = true;
		
	}
	
	/// <summary>
	/// keepTitle is true when moving to the slot screens and false for Options, which hides the
	/// title as well as the four buttons.
	/// </summary>
	public void turnOffMenu(bool keepTitle) {
		
		usingMenu = false;
		
		continueButton.guiTexture.enabled = false;
		newGameButton.guiTexture.enabled = false;
		optionsButton.guiTexture.enabled = false;
		quitButton.guiTexture.enabled = false;
		if(keepTitle == false) title.guiTexture.enabled = false;
		
	}
	
	
	/// <summary>
	/// Paints both mode buttons grey, then the one at choosePos blue; with any value other than 1
	/// or 2 both stay grey.
	/// </summary>
	public void updateChoose() {
		
		normalButton.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		easyButton.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		if(choosePos == 1) {
			normalButton.color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		
		if(choosePos == 2) {
			easyButton.color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		
	}
	
	/// <summary>
	/// Drops the alpha of the highlighted mode button to 0.25 as the pressed look while confirm is
	/// held.
	/// </summary>
	public void selectedChoose() {
		
		if(choosePos == 1) {
			normalButton.color = new Vector4(0f, 0.25f, 1f, 0.25f);
		}
		
		if(choosePos == 2) {
			easyButton.color = new Vector4(0f, 0.25f, 1f, 0.25f);
		}
		
	}
	
	
	public void turnOnChoose() {
		
		choosingMode = true;
		
		normalButton.enabled = true;
		easyButton.enabled = true;
	
	}
	
	public void turnOffChoose() {
		
		choosingMode = false;
		
		normalButton.enabled = false;
		easyButton.enabled = false;
		
	}
	
	
	
	/// <summary>
	/// Same scheme as updateChoose for the four main buttons: all grey, then the one at
	/// controllerPos blue.
	/// </summary>
	public void updateSelected() {
		
		continueButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		newGameButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		optionsButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		quitButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		if(controllerPos == 0) {
			continueButton.guiTexture.color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		
		if(controllerPos == 1) {
			newGameButton.guiTexture.color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		
		if(controllerPos == 2) {
			optionsButton.guiTexture.color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		
		if(controllerPos == 3) {
			quitButton.guiTexture.color = new Vector4(0f, 0.25f, 1f, 0.5f);
		}
		
	}
	
	public void unSelectAll() {
		
		continueButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		newGameButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		optionsButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		quitButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
	
	}
	
	/// <summary>
	/// Pressed look for the main menu, the alpha 0.25 version of the blue highlight set by
	/// updateSelected.
	/// </summary>
	public void selectedButton() {
		
		continueButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		newGameButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		optionsButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		quitButton.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		if(controllerPos == 0) {
			continueButton.guiTexture.color = new Vector4(0f, 0.25f, 1f, 0.25f);
		}
		
		if(controllerPos == 1) {
			newGameButton.guiTexture.color = new Vector4(0f, 0.25f, 1f, 0.25f);
		}
		
		if(controllerPos == 2) {
			optionsButton.guiTexture.color = new Vector4(0f, 0.25f, 1f, 0.25f);
		}
		
		if(controllerPos == 3) {
			quitButton.guiTexture.color = new Vector4(0f, 0.25f, 1f, 0.25f);
		}
		
	}
	
	
	/// <summary>
	/// Pressed look for slots: the held slot turns a darker grey and the other two return to the
	/// normal grey.
	/// </summary>
	public void selectedSave() {
		
		if(saveSlotPos == 1) {
			saveSlot1.guiTexture.color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
			saveSlot2.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			saveSlot3.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		}
		
		if(saveSlotPos == 2) {
			saveSlot1.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			saveSlot2.guiTexture.color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
			saveSlot3.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		}
		
		if(saveSlotPos == 3) {
			saveSlot1.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			saveSlot2.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			saveSlot3.guiTexture.color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
		}
		
	}
	
	/// <summary>
	/// The selected slot is marked by swapping its texture to saveBlue rather than by tint; colours
	/// are reset so a darkened slot from selectedSave does not linger.
	/// </summary>
	public void updateSavePos() {
		
		saveSlot1.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		saveSlot2.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		saveSlot3.guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		saveSlot1.guiTexture.texture = saveWhite;
		saveSlot2.guiTexture.texture = saveWhite;
		saveSlot3.guiTexture.texture = saveWhite;
		
		if(saveSlotPos == 1) {
			saveSlot1.guiTexture.texture = saveBlue;
		}
		
		if(saveSlotPos == 2) {
			saveSlot2.guiTexture.texture = saveBlue;
		}
		
		if(saveSlotPos == 3) {
			saveSlot3.guiTexture.texture = saveBlue;
		}
		
	}
	
	
	/// <summary>
	/// In continue mode, a slot counts as loadable only when playerBlock for it is above zero;
	/// GetInt returns 0 for a key never written and newGame writes -1, so both fall through to
	/// starting a new game in that slot via the mode choice. Clearing continueMode first keeps the
	/// newGameMode branch below from running a second time.
	/// </summary>
	public void choseSlot(int saveNum) {
		
		if(continueMode == true) {
		
			int saveCheck = PlayerPrefs.GetInt ("playerBlock"+saveNum);
			
			if(saveCheck > 0) {
				
				loadGame(saveNum);
				
			} else {
				
				chosenSlot = saveNum;
				
				choosingMode = true;
				continueMode = false;
				newGameMode = false;
				
				saveSlot1.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
				saveSlot2.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
				saveSlot3.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
				
				turnOnChoose();
				
			}
		
		}
		
		// Starting a new game always goes through the mode choice, even over a slot that already
		// holds a save.
		if(newGameMode == true) {
		
			chosenSlot = saveNum;
			
			choosingMode = true;
			continueMode = false;
			newGameMode = false;
			
			saveSlot1.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
			saveSlot2.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
			saveSlot3.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
			
			turnOnChoose();
			
		}
		
	}
	
	
	/// <summary>
	/// The chosen slot is stored under the global saveNum key, the only hand-off to the loaded
	/// scene; the fader then loads loadLevelName.
	/// </summary>
	public void loadGame(int saveNum) {
		
		PlayerPrefs.SetInt("saveNum", saveNum);
		
		fader.SendMessage("fadeToLoad", loadLevelName);
		
	}
	
	
	/// <summary>
	/// Resets one slot: rewrites its save file with three starting entries, overwrites every
	/// per-slot PlayerPrefs key with its start value, then fades to startLevelName.
	/// </summary>
	public void newGame(int saveNum) {
		PlayerPrefs.SetInt("saveNum", saveNum);
		
		string filePath = Application.persistentDataPath;
		string loadFileName = "SaveData"+saveNum+".xml";
			
		// A missing file is first created as an empty file (an XmlDocument with no root element
		// cannot be saved); the FileInfo below then deletes and rewrites it either way, so the
		// slot file always ends up holding only the three starting entries.
		if(File.Exists(Application.persistentDataPath + "/SaveData" + saveNum + ".xml")) {
		    print("file found");
		} else {
			print("file not found");
			
			File.WriteAllText(Application.persistentDataPath + "/SaveData" + saveNum + ".xml", "");
		}
		
		StreamWriter sw = null;
		// Deleting and recreating the file drops any earlier content, so the three lines below are
		// all it holds.
		FileInfo saveFile = new FileInfo(filePath + "/" + loadFileName);
		saveFile.Delete();
		sw = saveFile.CreateText();
		
		// Each entry names a type and x, y, z values; the three start at x 0, 37 and 74, all with
		// y and z 0.
		sw.WriteLine("<0><type>orchard-save-large01(Clone)</type><x>" + 0 + "</x><y>" + 0 + "</y><z>" + 0 + "</z></0>");
		
		sw.WriteLine("<1><type>orchard-uncommon-large01(Clone)</type><x>" + 37 + "</x><y>" + 0 + "</y><z>" + 0 + "</z></1>");
		
		sw.WriteLine("<2><type>orchard-common-large02(Clone)</type><x>" + 74 + "</x><y>" + 0 + "</y><z>" + 0 + "</z></2>");
		
		sw.Close();
		
		//Remember settings
		int shadowSettings = PlayerPrefs.GetInt("shadowSet");
		int dofSettings = PlayerPrefs.GetInt("dofSet");
		int bloomSettings = PlayerPrefs.GetInt("bloomSet");
		int sunshaftSettings = PlayerPrefs.GetInt("sunshaftSet");
		int contrastSettings = PlayerPrefs.GetInt("contrastSet");
		int vignetteSettings = PlayerPrefs.GetInt("vignetteSet");
		int grainSettings = PlayerPrefs.GetInt("grainSet");
		int tutorialSettings = PlayerPrefs.GetInt("tutorialSet");
		float volumeSettings = PlayerPrefs.GetFloat("volumeSet");
		
		// -1 marks a slot as started but not loadable, since choseSlot requires a value above
		// zero.
		PlayerPrefs.SetInt("playerBlock"+saveNum, -1);
		
		// Per-slot keys end in the slot number, e.g. slot 3 writes health3 = 10.
		PlayerPrefs.SetInt("health"+saveNum, 10);
		PlayerPrefs.SetFloat("hunger"+saveNum, 10f);
		PlayerPrefs.SetFloat("energy"+saveNum, 10f);
		PlayerPrefs.SetInt("experience"+saveNum, 0);
		
		PlayerPrefs.SetInt("currentBlock"+saveNum, 0);
		PlayerPrefs.SetInt("deerType"+saveNum, 0);
		PlayerPrefs.SetInt("questNum"+saveNum, 0);
		PlayerPrefs.SetInt("questStage"+saveNum, 0);
		PlayerPrefs.SetInt("lastKill"+saveNum, 0);
		
		PlayerPrefs.SetInt("altarStage"+saveNum, 0);
		PlayerPrefs.SetInt("relicStage"+saveNum, 0);
		
		PlayerPrefs.SetInt("reincarnationType"+saveNum, 0);
		
		PlayerPrefs.SetString("lastWeatherUsed"+saveNum, "");
		PlayerPrefs.SetString("currentBiome"+saveNum, "");
		
		PlayerPrefs.SetInt("biomeCount"+saveNum, 0);
		PlayerPrefs.SetInt("saveCount"+saveNum, 0);
		PlayerPrefs.SetInt("elderCount"+saveNum, 0);
		PlayerPrefs.SetInt("uncommonCount"+saveNum, 0);
		PlayerPrefs.SetInt("questCount"+saveNum, 0);
		PlayerPrefs.SetInt("altarCount"+saveNum, 0);
		
		PlayerPrefs.SetFloat("lastPosX"+saveNum, 0);
		PlayerPrefs.SetFloat("lastPosY"+saveNum, 0);
		
		PlayerPrefs.SetFloat("darkKarma"+saveNum, 0f);
		PlayerPrefs.SetFloat("lightKarma"+saveNum, 0f);
		PlayerPrefs.SetInt("darkPowerRank"+saveNum, 0);
		PlayerPrefs.SetInt("lightPowerRank"+saveNum, 0);
		PlayerPrefs.SetInt("powerLimit"+saveNum, 0);
		PlayerPrefs.SetInt("dashPower"+saveNum, 0);
		PlayerPrefs.SetInt("jumpPower"+saveNum, 0);
		PlayerPrefs.SetInt("razorPower"+saveNum, 0);
		PlayerPrefs.SetInt("antlerPower"+saveNum, 0);
		
		PlayerPrefs.SetFloat("playerX"+saveNum, 0);
		PlayerPrefs.SetFloat("playerY"+saveNum, 0);
		
		PlayerPrefs.SetInt("days"+saveNum, 0);
		
		PlayerPrefs.SetFloat("saveX"+saveNum, 0);
		PlayerPrefs.SetFloat("saveY"+saveNum, 0);
		PlayerPrefs.SetInt("saveBlock"+saveNum, 0);
		
		PlayerPrefs.SetFloat("sunPos"+saveNum, 0);
		PlayerPrefs.SetFloat("sunGoTime"+saveNum, 0);
		PlayerPrefs.SetString("sunDay"+saveNum, "");
		PlayerPrefs.SetString("sunNight"+saveNum, "");
		
		PlayerPrefs.SetFloat("moonPos"+saveNum, 0);
		PlayerPrefs.SetFloat("moonGoTime"+saveNum, 0);
		PlayerPrefs.SetString("moonDay"+saveNum, "");
		PlayerPrefs.SetString("moonNight"+saveNum, "");
		
		PlayerPrefs.SetInt("firstBaby"+saveNum, 0);
		PlayerPrefs.SetInt("firstPower"+saveNum, 0);
		
		PlayerPrefs.SetInt("gameFinished"+saveNum, 0);
		PlayerPrefs.SetInt("deerSaved"+saveNum, 0);
		// Clears 15 inventory entries, an id and an amount each; for slot 2 the first key is
		// slot1Id2 and the last slot15Amount2.
		for (int i = 0; i < 15; i++) {
			PlayerPrefs.SetInt("slot"+(i+1).ToString ()+"Id"+saveNum, 0);
			PlayerPrefs.SetInt("slot"+(i+1).ToString ()+"Amount"+saveNum, 0);
		}
		// Clears the 6 assignment entries in the same id and amount form.
		for (int i = 0; i < 6; i++) {
			PlayerPrefs.SetInt("assign"+(i+1).ToString ()+"Id"+saveNum, 0);
			PlayerPrefs.SetInt("assign"+(i+1).ToString ()+"Amount"+saveNum, 0);
		}
		PlayerPrefs.SetFloat("startTime"+saveNum, 0);
		
		PlayerPrefs.SetInt("rescueDeer"+saveNum, 0);
		PlayerPrefs.SetInt("isCarnivore"+saveNum, 0);
		PlayerPrefs.SetInt("luck"+saveNum, 0);
		
		PlayerPrefs.SetInt("killedInSpikes"+saveNum, 0);
		PlayerPrefs.SetInt("lifeEssence"+saveNum, 0);
		PlayerPrefs.SetInt("lastKill"+saveNum, 0);
		
		PlayerPrefs.SetInt("isBeginning"+saveNum, 0);
		
		PlayerPrefs.SetInt("witchHazel"+saveNum, 0);
		PlayerPrefs.SetInt("congregation"+saveNum, 0);
		PlayerPrefs.SetInt("leapoffaith"+saveNum, 0);
		PlayerPrefs.SetInt("monocle"+saveNum, 0);
		PlayerPrefs.SetInt("risenSub"+saveNum, 0);
		PlayerPrefs.SetInt("skunksGone"+saveNum, 0);
		PlayerPrefs.SetInt("familyPicture"+saveNum, 0);
		
		PlayerPrefs.SetInt("rescueDeer"+saveNum, 0);
		
		//Return settings var
		PlayerPrefs.SetInt("shadowSet", shadowSettings);
		PlayerPrefs.SetInt("dofSet", dofSettings);
		PlayerPrefs.SetInt("bloomSet", bloomSettings);
		PlayerPrefs.SetInt("sunshaftSet", sunshaftSettings);
		PlayerPrefs.SetInt("contrastSet", contrastSettings);
		PlayerPrefs.SetInt("vignetteSet", vignetteSettings);
		PlayerPrefs.SetInt("grainSet", grainSettings);
		PlayerPrefs.SetInt("tutorialSet", tutorialSettings);
		PlayerPrefs.SetFloat("volumeSet", volumeSettings);
		
		// A global flag, not per-slot, set each time a new game is created.
		PlayerPrefs.SetInt("firstTimeLoaded", 1);
		
		fader.SendMessage("fadeToLoad", startLevelName);
		
	}
	
	/// <summary>
	/// Public wrappers so other objects can open the slot screens by name, the same way the release
	/// handler does.
	/// </summary>
	public void gotNewGameButton() {
		useNewGameMode();
	}
	
	public void gotLoadGameButton() {
		useContinueMode();
	}
			
}
