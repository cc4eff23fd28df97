/*
 * Tests the main menu by building its scene and driving it with keys, the mouse and the stick.
 * BuildMenu lays out four stacked menu buttons, the title, three save slots sharing one set of
 * hint texts, the normal and passive mode buttons, and the fader. The fields keep the objects the
 * assertions inspect. Press taps a key or button, holding and then releasing it for 0.05 s each.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
	GameObject menu, newGameButton, slot2, newInfo, continueInfo;

	/// <summary>The main menu's scene: four buttons, the title, three save slots with their hints, the two mode buttons and the fader.</summary>
	void BuildMenu()
	{
		menu = Make("Menu", null, typeof(menuManager), typeof(checkController));
		Make("Mouse", null, typeof(mouseManager));
		menuManager manager = menu.GetComponent<menuManager>();
		manager.options = Make("Options Screen");
		manager.title = Gui("Title", 0.5f, 0.8f).GetComponent<GUITexture>();
		manager.title.gameObject.AddComponent<guiFader>().canFadeOut = false;
		manager.fader = Gui("Fader", 0.5f, 0.5f);
		manager.fader.GetComponent<GUITexture>().color = Color.clear;
		manager.fader.AddComponent<fadeThenLoad>();
		string[] buttons = { "Continue", "New Game", "Options", "Quit" };
		for (int i = 0; i < 4; i++)
		{
			// The buttons stack down from y 0.5 in steps of 0.1: Continue at 0.5, New Game at 0.4,
			// Options at 0.3 and Quit at 0.2.
			menuButton b = Gui(buttons[i], 0.5f, 0.5f - i * 0.1f).AddComponent<menuButton>();
			b.menu = menu;
			b.options = manager.options;
			b.continueButton = i == 0; b.newGameButton = i == 1; b.optionsButton = i == 2; b.quitButton = i == 3;
		}
		manager.continueButton = GameObject.Find("Continue");
		manager.newGameButton = newGameButton = GameObject.Find("New Game");
		manager.optionsButton = GameObject.Find("Options");
		manager.quitButton = GameObject.Find("Quit");
		continueInfo = Make("Continue Info", null, typeof(GUIText));
		newInfo = Make("New Info", null, typeof(GUIText));
		newInfo.AddComponent<newGameInfo>().warning = Make("Warning", null, typeof(GUIText)).GetComponent<GUIText>();
		GameObject[] slots = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The slots sit at x 0.25, 0.5 and 0.75, with y 0.45.
			slots[i] = Gui("Save " + (i + 1), 0.25f + i * 0.25f, 0.45f);
			slots[i].AddComponent<saveSlotMouse>().menu = menu;
			saveInfoManager info = slots[i].AddComponent<saveInfoManager>();
			info.saveNum = Make("Save Num", slots[i].transform, typeof(GUIText)).GetComponent<GUIText>();
			info.growthText = Make("Growth", slots[i].transform, typeof(GUIText)).GetComponent<GUIText>();
			info.progressText = Make("Progress", slots[i].transform, typeof(GUIText)).GetComponent<GUIText>();
			info.dayText = Make("Days", slots[i].transform, typeof(GUIText)).GetComponent<GUIText>();
			info.gameTypeText = Make("Mode", slots[i].transform, typeof(GUIText)).GetComponent<GUIText>();
			info.deerImage = Make("Deer", slots[i].transform, typeof(GUITexture)).GetComponent<GUITexture>();
			// Six deer pictures per slot.
			info.deerTextures = new Texture[] { new Texture(), new Texture(), new Texture(), new Texture(), new Texture(), new Texture() };
			// All three slots write to the same continue, new-game and warning texts.
			info.continueInfo = continueInfo.GetComponent<GUIText>();
			info.newInfo1 = newInfo.GetComponent<GUIText>();
			info.newInfo2 = Make("New Info 2", null, typeof(GUIText)).GetComponent<GUIText>();
			info.warningInfo = GameObject.Find("Warning").GetComponent<GUIText>();
		}
		manager.saveSlot1 = slots[0]; manager.saveSlot2 = slot2 = slots[1]; manager.saveSlot3 = slots[2];
		manager.saveWhite = new Texture();
		manager.saveBlue = new Texture();
		manager.normalButton = Gui("normal", 0.4f, 0.4f).GetComponent<GUITexture>();
		manager.easyButton = Gui("passive", 0.6f, 0.4f).GetComponent<GUITexture>();
		manager.normalButton.gameObject.AddComponent<gameModeMouse>().menu = menu;
		manager.easyButton.gameObject.AddComponent<gameModeMouse>().menu = menu;
	}

	/// <summary>A GUITexture at x, y of the screen, 200 x 40 pixels around that point, in front of the texts.</summary>
	static GameObject Gui(string name, float x, float y)
	{
		GameObject go = Make(name, null, typeof(GUITexture));
		go.transform.position = new Vector3(x, y, 1);
		go.GetComponent<GUITexture>().pixelInset = new Rect(-100, -20, 200, 40);
		return go;
	}

	static void Press(KeyCode key) { Input.SetKey(key, true); Run(0.05f); Input.SetKey(key, false); Run(0.05f); }
	static void Press(string button) { Input.SetButton(button, true); Run(0.05f); Input.SetButton(button, false); Run(0.05f); }

	[Fact]
	public void NewGameInSlotTwoByKeysStartsAPassiveGame()
	{
		BuildMenu();
		string loaded = null;
		// Records the name of the level the menu ends up loading.
		Engine.levelLoaded += level => loaded = level;
		Run(0.1f);
		// Down, Return, right, Return, down, Return: the asserts expect this to choose slot 2 in
		// passive mode, gameMode2 1.
		Press("key1down");
		Press(KeyCode.Return);
		Press("key1right");
		Press(KeyCode.Return);
		Press("key1down");
		Press(KeyCode.Return);
		Run(2.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("gameMode2"));
		Assert.Equal(2, PlayerPrefs.GetInt("saveNum"));
		// The new save file in the test folder holds three lines, each containing "-large0".
		string[] chunks = File.ReadAllLines(Path.Combine(folder, "SaveData2.xml"));
		Assert.Equal(3, chunks.Length);
		Assert.All(chunks, line => Assert.Contains("-large0", line));
		Assert.Equal("nightScene", loaded);
	}

	[Fact]
	public void ClickingNewGameOpensTheSaveSlots()
	{
		BuildMenu();
		Run(0.1f);
		// New Game is 200 × 40 pixels around (0.5, 0.4) of the screen, so 50 right and 10 up of
		// that point is inside it.
		Input.mousePosition = new Vector3(0.5f * Screen.width + 50, 0.4f * Screen.height + 10, 0);
		Run(0.05f);
		Input.SetMouseButton(0, true);
		Run(0.05f);
		Input.SetMouseButton(0, false);
		Run(0.05f);
		Assert.False(newGameButton.GetComponent<GUITexture>().enabled);
		Assert.True(slot2.GetComponent<GUITexture>().enabled);
		// Opening the slots hides New Game, shows slot 2 marked "Empty", and switches the hint
		// from continue to new game.
		Assert.Equal("Empty", slot2.transform.Find("Save Num").GetComponent<GUIText>().text);
		Assert.True(newInfo.GetComponent<GUIText>().enabled);
		Assert.False(continueInfo.GetComponent<GUIText>().enabled);
	}

	[Fact]
	public void KeysThenStickSwitchTheInputModeBack()
	{
		PlayerPrefs.SetInt("usingController", 1);
		BuildMenu();
		// A key press switches input mode from controller to keys, and a stick deflection switches
		// it back.
		Press("key1left");
		Assert.Equal(0, PlayerPrefs.GetInt("usingController"));
		Input.SetAxis("p1horizontal", 1);
		Run(0.05f);
		Assert.Equal(1, PlayerPrefs.GetInt("usingController"));
	}
}
