/*
 * Follows one deer through death and rebirth across three levels. The constructor builds a wolf
 * player prefab and hooks Build on level loads, so each load of the main, death or return scene
 * gets its own objects. The karma field is replaced with each main-level build. The test kills a
 * friendly wolf, dies to a bite and returns as the wolf. It then becomes a deer again at an
 * obelisk and, with a fawn alive, is reborn as the fawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RebirthTests : Scene
{
	GameObject animalPrefab;
	karmaManager karma;

	// The levels of a life: the main level (GUI with karma and fader, camera, a block's floor, the deer, the
	// reincarnation system), the death scene's fader, and the return scene.
	public RebirthTests()
	{
		PlayerPrefs.SetInt("saveNum", 2);
		animalPrefab = Engine.Prefab(Make("Wolf", null, typeof(CharacterController), typeof(AudioSource), typeof(MeshRenderer), typeof(animalPlayerControls), typeof(animalPlayerAnimator), typeof(playerStats)));
		animalPlayerAnimator a = animalPrefab.GetComponent<animalPlayerAnimator>();
		a.idleTextures = a.runTextures = a.jumpTextures = a.resTextures = Enumerable.Range(0, 4).Select(i => new Texture()).ToArray();
		a.waterSplash = Make("splash", animalPrefab.transform, typeof(ParticleSystem));
		// The handler covers later loads, and the first main level is built by calling Build
		// directly.
		Engine.levelLoaded += Build;
		Build("mainLevel");
	}

	void Build(string level)
	{
		// Each level gets only its own pieces: the death scene a fader, the return scene a loader,
		// and everything below only for the main level.
		if (level == "deathScene") Make("fader", null, typeof(GUITexture), typeof(deerGodFader));
		if (level == "returnDeer") Make("loader", null, typeof(returnDeerLoader));
		if (level != "mainLevel") return;
		GameObject gui = Make("GUI", null, typeof(karmaManager));
		karma = gui.GetComponent<karmaManager>();
		karma.darkBar = Make("dark", gui.transform, typeof(GUITexture)).guiTexture;
		karma.lightBar = Make("light", gui.transform, typeof(GUITexture)).guiTexture;
		karma.alignmentStatus = Make("status", gui.transform, typeof(GUIText)).guiText;
		Make("fader", gui.transform, typeof(GUITexture), typeof(sceneFader));
		Make("Gameplay Camera", Make("001 - Camera").transform, typeof(Camera), typeof(gameplayCamera));
		Make("Floor", Make("Block", null, typeof(blockId)).transform, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		GameObject deer = Make("Player", null, typeof(CharacterController), typeof(AudioSource), typeof(baseActions), typeof(playerStats), typeof(playerLocation));
		deer.tag = "Player";
		deer.transform.position = new Vector3(0, 1.5f, 0.5f);
		reincarnationSystem r = Make("Reincarnation", null, typeof(reincarnationSystem)).GetComponent<reincarnationSystem>();
		r.player = deer;
		r.playerTypes = new[] { Engine.Prefab(new GameObject("Bird")), animalPrefab };
	}

	[Fact]
	public void DeerKillsAWolfDiesIsRebornAsItAnObeliskMakesItADeerAgainAndWithAFawnItIsRebornAsTheFawn()
	{
		GameObject wolf = Make("Wolf", null, typeof(MeshRenderer), typeof(enemyHealth));
		wolf.tag = "Friendly";
		wolf.AddComponent<BoxCollider>().isTrigger = true;
		wolf.transform.position = new Vector3(2.5f, 1.5f, 0.5f);
		enemyHealth h = wolf.GetComponent<enemyHealth>();
		h.canHurt = true;
		h.reincarnationType = 2;
		h.deathAnimation = Engine.Prefab(new GameObject("Blood"));

		Run(4.5f);
		Input.SetButton("key1right", true);
		Run(0.1f);
		Input.SetButton("key1skill", true);
		Run(0.5f);
		Input.SetButton("key1right", false);
		Assert.True(wolf == null);
		// lastKill2 holds the wolf's reincarnationType, 2, and the kill leaves dark karma at 3.5,
		// shown as Deviant.
		Assert.Equal(2, PlayerPrefs.GetInt("lastKill2"));
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("darkKarma2"));
		Assert.Equal("Deviant", karma.alignmentStatus.text);

		// Each call drops a fresh bite of power 10 on wherever the current Player object stands,
		// so it still hits after a level reload replaces the deer.
		System.Action bite = () => {
			attackScript b = Make("Bite", null, typeof(BoxCollider), typeof(attackScript)).GetComponent<attackScript>();
			b.collider.isTrigger = true;
			b.transform.position = GameObject.Find("Player").transform.position;
			b.attackPower = 10;
			b.requiresTarget = false;
			b.bloodAnimation = h.deathAnimation;
		};
		bite();
		// Six seconds after the bite the death scene is loaded, and eight more seconds bring the
		// main level back.
		Run(6);
		Assert.Equal("deathScene", Application.loadedLevelName);

		Run(8);
		Assert.Equal("mainLevel", Application.loadedLevelName);
		GameObject animal = GameObject.Find("Wolf(Clone)");
		// Reborn as the wolf, no object named Player exists, and the wolf clone stands at the
		// saved x for slot 2.
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal(PlayerPrefs.GetFloat("playerX2"), animal.transform.position.x, 1);

		GameObject obelisk = Make("Obelisk", null, typeof(obeliskManager));
		obelisk.AddComponent<BoxCollider>().isTrigger = true;
		obelisk.transform.position = animal.transform.position + new Vector3(8, 0, 0);
		obelisk.GetComponent<obeliskManager>().particleLight = Make("light", obelisk.transform, typeof(Light));
		obelisk.GetComponent<obeliskManager>().particles = Make("particles", obelisk.transform);
		Run(4.5f);
		Input.SetButton("key1right", true);
		Run(1);
		Assert.True(animal.transform.position.x > obelisk.transform.position.x);
		Run(6);
		// After the obelisk, reincarnationType for slot 2 is back to 0 and the main level holds a
		// deer Player again.
		Assert.Equal(0, PlayerPrefs.GetInt("reincarnationType2"));
		Assert.Equal("mainLevel", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Null(GameObject.Find("Wolf(Clone)"));

		// A fawn lives (far enough to stand still) when the deer dies: the deer is reborn as it, not as the wolf.
		Input.SetButton("key1right", false);
		PlayerPrefs.SetInt("deerType2", 2);
		Run(5);
		GameObject fawn = Make("Fawn", null, typeof(CharacterController), typeof(babyDeer));
		fawn.transform.position = GameObject.Find("Player").transform.position - new Vector3(25, 0, 0);
		bite();
		Run(6);
		Assert.Equal("deathScene", Application.loadedLevelName);
		Run(8);
		Assert.Null(GameObject.Find("Wolf(Clone)"));
		// The new deer appears at the fawn's x, and deerType for slot 2 is reset to 0.
		Assert.Equal(fawn.transform.position.x, GameObject.Find("Player").transform.position.x, 1);
		Assert.Equal(0, PlayerPrefs.GetInt("deerType2"));
	}
}
