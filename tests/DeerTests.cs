/*
 * Drives the main level's deer through running, camera following and death from an enemy's bite.
 * xUnit creates a new instance for each test, so the constructor builds a fresh scene every time.
 * That scene holds a floor, the GUI with the HUD bars and a fader, the gameplay camera, and the
 * deer with its stats and animator. It also holds an inactive enemy trigger that bites with power
 * 3.
 */
using UnityEngine;
using Xunit;

public class DeerTests : Scene
{
	GameObject deer, cam, enemy;
	deerGuiManager hud;

	// The main level's deer on a floor, its GUI (HUD and fader) and the gameplay camera; an enemy's bite waits aside.
	public DeerTests()
	{
		PlayerPrefs.SetInt("saveNum", 2);
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		GameObject gui = Make("GUI", null, typeof(GUITexture), typeof(deerGuiManager));
		hud = gui.GetComponent<deerGuiManager>();
		hud.healthBar = Make("health", gui.transform, typeof(GUITexture)).guiTexture;
		hud.hungerBar = Make("hunger", gui.transform, typeof(GUITexture)).guiTexture;
		hud.energyBar = Make("energy", gui.transform, typeof(GUITexture)).guiTexture;
		hud.invTextures = Frames(10);
		Make("fader", gui.transform, typeof(GUITexture), typeof(sceneFader));
		cam = Make("Gameplay Camera", Make("001 - Camera").transform, typeof(Camera), typeof(gameplayCamera));
		cam.transform.position = new Vector3(0, 2, -20);

		deer = Make("Player", null, typeof(CharacterController), typeof(AudioSource), typeof(MeshRenderer), typeof(baseActions), typeof(playerAnimator), typeof(playerStats));
		deer.tag = "Player";
		deer.transform.position = new Vector3(0, 2.5f, 0.5f);
		playerAnimator a = deer.GetComponent<playerAnimator>();
		a.youngIdle = a.youngWalk = a.youngPush = a.youngRun = a.youngJump = a.youngMisc = Frames(8);
		a.waterSplash = Make("splash", deer.transform, typeof(ParticleSystem));
		a.sandSplash = Make("sand", deer.transform, typeof(ParticleSystem));
		a.movableObjects = Make("movable", deer.transform);

		enemy = Make("Enemy", null, typeof(BoxCollider), typeof(AudioSource), typeof(attackScript));
		enemy.tag = "Enemy";
		enemy.collider.isTrigger = true;
		enemy.GetComponent<attackScript>().attackPower = 3;
		// With requiresTarget off, the trigger is expected to bite as soon as the deer overlaps
		// it; it stays inactive until the test moves it onto the deer.
		enemy.GetComponent<attackScript>().requiresTarget = false;
		enemy.GetComponent<attackScript>().bloodAnimation = Engine.Prefab(new GameObject("blood"));
		enemy.SetActive(false);
	}

	static Texture[] Frames(int n)
	{
		Texture[] t = new Texture[n];
		for (int i = 0; i < n; i++) t[i] = new Texture();
		return t;
	}

	[Fact]
	public void DeerRunsTheCameraFollowsAndItDiesOfItsWounds()
	{
		Input.SetButton("key1right", true);
		Run(4.1f);
		// After 4.1 s the deer is still at x 0 even though right is held, because its controls
		// wake only after 4.25 s.
		Assert.Equal(0, deer.transform.position.x, 1);
		Run(1.4f);
		Input.SetButton("key1right", false);
		Run(1.5f);
		Assert.True(deer.transform.position.x > 10);
		// The camera is expected to match the deer's x and y to the nearest whole unit.
		Assert.Equal(deer.transform.position.x, cam.transform.position.x, 0);
		Assert.Equal(deer.transform.position.y, cam.transform.position.y, 0);

		enemy.transform.position = deer.transform.position;
		enemy.SetActive(true);
		Run(0.4f);
		// One bite leaves health2 at 7, and the health bar's x scale reads 0.7, a tenth per point.
		Assert.Equal(7, PlayerPrefs.GetInt("health2"));
		Assert.Equal(0.7f, hud.healthBar.transform.localScale.x, 2);

		// The bite trigger stays on the deer, so 6.5 s more bring health to 0 and load deathScene.
		Run(6.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("health2"));
		Assert.Equal("deathScene", Application.loadedLevelName);
	}
}
