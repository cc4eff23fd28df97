using System;
using UnityEngine;
using Xunit;

public class BossTests : Scene
{
	GameObject deer, music;

	// The deer on a long floor with its GUI (karma) and camera, and the level's music.
	public BossTests()
	{
		PlayerPrefs.SetInt("saveNum", 2);
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		GameObject gui = Make("GUI", null, typeof(karmaManager));
		karmaManager k = gui.GetComponent<karmaManager>();
		k.darkBar = Make("dark", gui.transform, typeof(GUITexture)).guiTexture;
		k.lightBar = Make("light", gui.transform, typeof(GUITexture)).guiTexture;
		k.alignmentStatus = Make("status", gui.transform, typeof(GUIText)).guiText;
		Make("Gameplay Camera", Make("001 - Camera").transform, typeof(Camera));
		deer = Make("Player", null, typeof(CharacterController), typeof(AudioSource), typeof(baseActions), typeof(playerStats));
		deer.tag = "Player";
		deer.transform.position = new Vector3(0, 1.5f, 0.5f);
		music = Make("Music", null, typeof(AudioSource), typeof(musicManager));
		musicManager m = music.GetComponent<musicManager>();
		m.songs = new[] { new AudioClip { name = "song", length = 300 } };
		m.bossSong = new AudioClip { name = "boss" };
		m.startDelay = 0;
	}

	// A trigger box with a script, under a boss or on its own.
	static GameObject Area(string name, Transform parent, Vector3 position, Vector3 scale, Type script)
	{
		GameObject g = Make(name, parent, typeof(BoxCollider), script);
		g.collider.isTrigger = true;
		g.transform.localPosition = position;
		g.transform.localScale = scale;
		return g;
	}

	// The boss bar prefab: a frame and the fill that bossHealthBar scales.
	static GameObject Bar()
	{
		GameObject bar = Make("bossBar", null, typeof(GUITexture), typeof(bossHealthBar));
		bar.GetComponent<bossHealthBar>().healthBar = Make("fill", bar.transform, typeof(GUITexture));
		return Engine.Prefab(bar);
	}

	static void Until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	// A lunge the way the key runs.
	static void Attack(string key)
	{
		Input.SetButton(key, true);
		Input.SetButton("key1skill", true);
		Run(0.05f);
		Input.SetButton("key1skill", false);
		Input.SetButton(key, false);
		Run(0.5f);
	}

	[Fact]
	public void EagleCarriesTheDeerToItsChicksThenDivesUntilTheDeerKillsIt()
	{
		// The eagle with its area (it flies through the deer), the perch where it grabs, the two points of its flight
		// to the nest, and the nest's three chicks and water blockers.
		GameObject eagle = Make("eagle", null, typeof(CharacterController), typeof(AudioSource), typeof(MeshRenderer), typeof(eagleBehavior), typeof(eagleAnimator));
		eagle.AddComponent<BoxCollider>().size = new Vector3(2, 4, 1);
		eagle.GetComponent<BoxCollider>().isTrigger = true;
		eagle.transform.position = new Vector3(20, 12, 0);
		eagleBehavior e = eagle.GetComponent<eagleBehavior>();
		e.health = 2;
		e.healthBar = Bar();
		e.hurtMaterial = new Material();
		e.rewardItem = Engine.Prefab(new GameObject("Feather"));
		e.deathAnim = Engine.Prefab(new GameObject("Poof"));
		e.nestPointOne = Make("nest1").transform;
		e.nestPointOne.position = new Vector3(30, 15, 0.5f);
		e.nestPointTwo = Make("nest2").transform;
		e.nestPointTwo.position = new Vector3(40, 4, 0.5f);
		eagle.GetComponent<eagleAnimator>().idle = new Texture();
		eagle.GetComponent<eagleAnimator>().textures = new[] { new Texture(), new Texture() };
		Area("aggro", eagle.transform, Vector3.zero, new Vector3(30, 30, 10), typeof(bossAggro)).GetComponent<bossAggro>().ignorePhysics = true;
		Area("grab", null, new Vector3(15, 2, 0), new Vector3(2, 4, 10), typeof(eagleGrabTrigger)).GetComponent<eagleGrabTrigger>().eagle = eagle;
		babyManager nest = Make("nest", null, typeof(babyManager)).GetComponent<babyManager>();
		nest.eagleBoss = eagle;
		nest.waterBlocker1 = Make("water");
		nest.waterBlocker2 = Make("water");
		GameObject[] chicks = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			chicks[i] = Area("chick", null, new Vector3(43 + i * 0.5f, 1.5f, 0.5f), Vector3.one, typeof(enemyHealth));
			chicks[i].AddComponent<MeshRenderer>();
			chicks[i].tag = "Enemy";
			chicks[i].GetComponent<enemyHealth>().canHurt = true;
			chicks[i].GetComponent<enemyHealth>().deathAnimation = e.deathAnim;
		}
		nest.baby1 = chicks[0];
		nest.baby2 = chicks[1];
		nest.baby3 = chicks[2];

		// The deer runs into the eagle's area and the boss bar comes up; it stops on the eagle's perch.
		Input.SetButton("key1right", true);
		Run(5.4f);
		Input.SetButton("key1right", false);
		Transform fill = GameObject.Find("bossBar(Clone)").transform.Find("fill");

		// The eagle swoops and grabs it; the deer's kick does not hurt the eagle while the chicks live. Held, the
		// deer's keys do nothing while it is carried over the first point and let go at the nest, to the boss song.
		Func<float> gap = () => Vector3.Distance(eagle.transform.position, deer.transform.position);
		Until(() => gap() < 5, 3);
		Attack("key1right");
		Assert.Same(eagle.transform, deer.transform.parent);
		Assert.Equal(0.9375f, fill.localScale.x, 3);
		Input.SetButton("key1left", true);
		Until(() => deer.transform.parent == null, 6);
		Input.SetButton("key1left", false);
		Assert.Equal(40, deer.transform.position.x, 0);
		Assert.True(deer.transform.position.y > 3);
		Assert.Equal("boss", music.audio.clip.name);

		// It lands by the chicks and kills them: the way back is shut and the eagle turns on it.
		Run(1);
		Attack("key1right");
		Assert.True(chicks[0] == null && chicks[1] == null && chicks[2] == null);
		Assert.Null(GameObject.Find("water"));

		// Each dive costs the deer 3 health; its counter-attacks on the later two halve the bar, then end the eagle:
		// the bar goes, a feather is left and the level's song comes back.
		for (int health = 7; health > 0; health -= 3)
		{
			Until(() => gap() > 10, 5);
			Until(() => gap() < 4, 15);
			if (health < 7) Attack(eagle.transform.position.x < deer.transform.position.x ? "key1left" : "key1right");
			else Run(0.55f);
			Assert.Equal(health, PlayerPrefs.GetInt("health2"));
			if (health > 1) Assert.Equal(health == 7 ? 0.9375f : 0.46875f, fill.localScale.x, 3);
		}
		Run(3);
		Assert.True(eagle == null && fill == null);
		Assert.NotNull(GameObject.Find("Feather(Clone)"));
		Run(3);
		Assert.Equal("song", music.audio.clip.name);
	}

	[Fact]
	public void ChickLungesAtTheDeerEveryOneAndAHalfSeconds()
	{
		GameObject chick = Make("chick", null, typeof(CharacterController), typeof(MeshRenderer), typeof(enemyHealth), typeof(babyEagleBehavior));
		chick.GetComponent<babyEagleBehavior>().speed = 1;
		chick.transform.position = new Vector3(1.5f, 1.5f, 0);
		Area("aggro", chick.transform, Vector3.zero, new Vector3(8, 4, 4), typeof(aggroTarget)).GetComponent<aggroTarget>().player = true;
		Run(1.3f);
		Assert.InRange(chick.transform.position.x, 0.6f, 1.1f);
		Run(0.7f);
		Assert.InRange(chick.transform.position.x, 0, 0.5f);
	}

	[Fact]
	public void WolverineLeftFarBehindStopsWalking()
	{
		GameObject boss = Make("wolverine", null, typeof(CharacterController), typeof(AudioSource), typeof(MeshRenderer), typeof(wolverineBehavior));
		boss.transform.position = new Vector3(20, 1.5f, 0);
		wolverineBehavior w = boss.GetComponent<wolverineBehavior>();
		w.healthBar = Bar();
		w.bite = Area("bite", boss.transform, Vector3.zero, Vector3.one, typeof(attackScript));
		Area("aggro", boss.transform, Vector3.zero, new Vector3(50, 4, 4), typeof(bossAggro));
		boss.SetActive(false);
		Run(4.3f);
		boss.SetActive(true);

		// The deer runs off to the left; once it is 60 away the boss gives up and stands.
		Input.SetButton("key1left", true);
		Run(1);
		Assert.NotNull(GameObject.Find("bossBar(Clone)"));
		Until(() => GameObject.Find("bossBar(Clone)") == null, 8);
		Input.SetButton("key1left", false);
		Run(1);
		float x = boss.transform.position.x;
		Run(1);
		Assert.Equal(x, boss.transform.position.x, 1);
	}
}
