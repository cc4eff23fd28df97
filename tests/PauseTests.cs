/*
 * Stores a saved game for slot 2 with game mode 1 and a player position and block, then opens the
 * pause menu with Escape, which stops time and shows its buttons. It then picks the menu button
 * and checks that the main menu loads and the position and block are copied into the save keys.
 */
using UnityEngine;
using Xunit;

public class PauseTests : Scene
{
	static void Press(bool key, string name)
	{
		// Escape is sent as a raw key, the menu keys as named buttons.
		if (key) Input.SetKey(name, true); else Input.SetButton(name, true);
		Run(0.05f);
		if (key) Input.SetKey(name, false); else Input.SetButton(name, false);
		Run(0.05f);
	}

	[Fact]
	public void MainMenuSavesThePassiveGameAndLoadsTheMenu()
	{
		PlayerPrefs.SetInt("saveNum", 2);
		PlayerPrefs.SetInt("gameMode2", 1);
		PlayerPrefs.SetFloat("playerX2", 123.5f);
		PlayerPrefs.SetFloat("playerY2", 4.5f);
		PlayerPrefs.SetInt("playerBlock2", 7);
		pauseManager p = Make("Pause", Make("GUI").transform, typeof(pauseManager)).GetComponent<pauseManager>();
		GUITexture X() { return Make("Button", p.transform, typeof(GUITexture)).guiTexture; }
		p.resume = X(); p.menu = X(); p.quit = X(); p.darken = X();
		Run(0.1f);
		Press(true, "escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(p.menu.enabled);
		Press(false, "key1down");
		Press(false, "key1skill");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(123.5f, PlayerPrefs.GetFloat("saveX2"));
		Assert.Equal(4.5f, PlayerPrefs.GetFloat("saveY2"));
		Assert.Equal(7, PlayerPrefs.GetInt("saveBlock2"));
	}
}
