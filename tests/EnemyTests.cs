/*
 * Fights between the deer and enemies, plus shared builders that other test classes reuse. Deer
 * builds the floor, GUI, camera and player and selects save slot 2. Frames makes blank textures,
 * Trigger makes box trigger volumes, and Wolf makes a complete wolf with its bite. The tests check
 * damage, karma, knockback, friendly creatures choosing targets, how often idle calls play, and an
 * archer's jump frames. Each test builds its own scene; only the helpers are shared.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Scene
{
	/// <summary>The main level's floor, camera, GUI and the deer at x 0 (its controls wake after 4.25 s).</summary>
	internal static GameObject Deer()
	{
		// Slot 2 is selected, so the stats read back later use keys ending in 2 (health2,
		// lightKarma2, lastKill2).
		PlayerPrefs.SetInt("saveNum", 2);
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		Make("GUI");
		Make("Gameplay Camera", Make("001 - Camera").transform, typeof(Camera));
		GameObject deer = Make("Player", null, typeof(CharacterController), typeof(AudioSource), typeof(baseActions), typeof(playerStats));
		deer.tag = "Player";
		deer.transform.position = new Vector3(0, 1.5f, 0.5f);
		return deer;
	}

	internal static Texture[] Frames(int n)
	{
		Texture[] t = new Texture[n];
		for (int i = 0; i < n; i++) t[i] = new Texture();
		return t;
	}

	/// <summary>
	/// A box trigger with local scale size, offset x along its parent's local x axis, or at world x
	/// when parent is null.
	/// </summary>
	internal static GameObject Trigger(string name, Transform parent, Vector3 size, float x = 0)
	{
		GameObject t = Make(name, parent, typeof(BoxCollider));
		t.collider.isTrigger = true;
		t.transform.localPosition = new Vector3(x, 0, 0);
		t.transform.localScale = size;
		return t;
	}

	/// <summary>A wolf as a chunk spawns it, at x: body and hit box (health 2) and the bite before its mouth.</summary>
	internal static GameObject Wolf(float x)
	{
		GameObject wolf = Make("Wolf(Clone)", null, typeof(CharacterController), typeof(BoxCollider), typeof(AudioSource), typeof(MeshRenderer),
			typeof(groundEnemyBehavior), typeof(groundEnemyAnimator), typeof(enemyHealth));
		wolf.tag = "Enemy";
		// The wolf's BoxCollider is a trigger, used as the hit box next to its CharacterController
		// body.
		wolf.GetComponent<BoxCollider>().isTrigger = true;
		wolf.transform.position = new Vector3(x, 1.5f, 0.5f);
		groundEnemyAnimator a = wolf.GetComponent<groundEnemyAnimator>();
		a.walkTextures = a.runTextures = a.jumpTextures = a.attackTextures = a.idleTextures = Frames(6);
		enemyHealth h = wolf.GetComponent<enemyHealth>();
		h.canHurt = true;
		h.healthAmount = 2;
		// The kill test expects this value to be saved as lastKill2.
		h.reincarnationType = 3;
		h.hurtMaterial = new Material();
		h.deathAnimation = Engine.Prefab(new GameObject("meat"));
		// The bite trigger sits 0.8 ahead of the wolf's centre along its local x.
		attackScript bite = Trigger("bite", wolf.transform, new Vector3(0.6f, 0.6f, 1), 0.8f).AddComponent<attackScript>();
		bite.bloodAnimation = Engine.Prefab(new GameObject("blood"));
		return wolf;
	}

	[Fact]
	public void WolfBitesTheDeerWhoseAttacksKillIt()
	{
		GameObject deer = Deer();
		// Karma shows on the GUI object created by Deer; one GUITexture serves as both bars.
		karmaManager karma = GameObject.Find("GUI").AddComponent<karmaManager>();
		karma.alignmentStatus = Make("status", karma.transform, typeof(GUIText)).guiText;
		karma.darkBar = karma.lightBar = Make("bar", karma.transform, typeof(GUITexture)).guiTexture;

		GameObject wolf = Wolf(8);
		Trigger("aggroCollider", wolf.transform, new Vector3(16, 4, 4)).AddComponent<aggroTarget>().player = true;
		// Inactive until the deer's controls wake after 4.25 s, so the wolf cannot close in on a
		// deer that cannot yet respond.
		wolf.SetActive(false);
		Run(4.3f);
		wolf.SetActive(true);

		// The deer lunges at the wolf whenever it comes within 2.5.
		for (int i = 0; i < 360 && wolf; i++)
		{
			float dx = wolf.transform.position.x - deer.transform.position.x;
			Input.SetButton("key1right", dx > 0 && dx < 2.5f);
			Input.SetButton("key1left", dx < 0 && dx > -2.5f);
			Input.SetButton("key1skill", Mathf.Abs(dx) < 2.5f);
			Run(1 / 60f);
		}
		Assert.True(wolf == null);
		Assert.InRange(PlayerPrefs.GetInt("health2"), 1, 9);
		Assert.NotNull(GameObject.Find("meat(Clone)"));
		// One kill gives 0.5 light karma, and the status text reads "Kind".
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("lightKarma2"));
		Assert.Equal("Kind", karma.alignmentStatus.text);
		Assert.Equal(3, PlayerPrefs.GetInt("lastKill2"));
	}

	[Fact]
	public void DeerHitKnocksAWolfAwayAndTurnsItOnTheDeer()
	{
		GameObject deer = Deer();
		GameObject wolf = Wolf(3); // no aggro trigger: it minds the deer only once hit; its hit box reaches past its body
		// Two units wide, so the hit box reaches past the body and the lunge connects.
		wolf.GetComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		wolf.SetActive(false);
		Run(4.3f);
		wolf.SetActive(true);

		// The deer lunges through the wolf, which is knocked back the other way and bites it.
		Input.SetButton("key1right", true);
		Input.SetButton("key1skill", true);
		// The lunge is held for one 1/30 s step, then released.
		Run(1 / 30f);
		Input.SetButton("key1right", false);
		Input.SetButton("key1skill", false);
		Run(0.5f);
		// One hit takes the wolf from 2 health to 1. The deer ends past x 4 and the wolf is pushed
		// back below 1.5. health2 at 9 shows that one bite landed in return.
		Assert.Equal(1, wolf.GetComponent<enemyHealth>().healthAmount);
		Assert.True(deer.transform.position.x > 4 && wolf.transform.position.x < 1.5f);
		Assert.Equal(9, PlayerPrefs.GetInt("health2"));
	}

	[Fact]
	public void FriendlyCreatureGoesForAnEnemyEnteringItsSensor()
	{
		// A friendly elk whose touch hurts what it chases, with an enemy sensor that a wolf stands in.
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		GameObject friend = Make("Elk(Clone)", null, typeof(CharacterController), typeof(AudioSource), typeof(MeshRenderer), typeof(groundEnemyBehavior), typeof(enemyHealth));
		friend.transform.position = new Vector3(-6, 1.5f, 0.5f);
		friend.GetComponent<groundEnemyBehavior>().isFriendly = true;
		friend.GetComponent<enemyHealth>().damageOnTouch = true;
		friend.GetComponent<enemyHealth>().bloodAnimation = Engine.Prefab(new GameObject("blood"));
		// The sensor is 16 wide around the elk at x -6, covering x -14 to 2, so the wolf at x 0 is
		// inside it from the start.
		Trigger("enemySensor", friend.transform, new Vector3(16, 4, 4)).AddComponent<findEnemy>();
		GameObject wolf = Wolf(0);

		Run(3);
		Assert.True(wolf == null);
		Assert.NotNull(GameObject.Find("meat(Clone)"));
	}

	[Fact]
	public void FollowerWandersOffOnceTheDeerItFollowsIsGone()
	{
		GameObject deer = Deer();
		GameObject friend = Make("DeerFriendly(Clone)", null, typeof(CharacterController), typeof(groundEnemyBehavior));
		friend.transform.position = new Vector3(4, 3, 0.5f);
		friend.GetComponent<groundEnemyBehavior>().friendlyFollow = true;
		Trigger("aggroCollider", friend.transform, new Vector3(16, 4, 4)).AddComponent<aggroTarget>().player = true;
		Run(1);
		// While the deer exists the follower holds its x of 4 exactly.
		Assert.Equal(4, friend.transform.position.x); // it stays by the deer
		Object.Destroy(deer);
		Run(2);
		// After the deer is destroyed, the follower is expected to move more than 1 away from x 4
		// within 2 s.
		Assert.True(Mathf.Abs(friend.transform.position.x - 4) > 1);
	}

	[Fact]
	public void HunterAndArcherCallEveryFewSecondsNotEverySecond()
	{
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		GameObject hunter = Make("HunterBlue(Clone)", null, typeof(CharacterController), typeof(AudioSource), typeof(hunterBehavior));
		GameObject archer = Make("Archer(Clone)", null, typeof(CharacterController), typeof(AudioSource), typeof(projectileEnemyBehavior));
		hunter.transform.position = new Vector3(-20, 1.5f, 0.5f);
		archer.transform.position = new Vector3(20, 1.5f, 0.5f);
		hunter.GetComponent<hunterBehavior>().idleSound = archer.GetComponent<projectileEnemyBehavior>().idleSound = new AudioClip();
		// Over 16 s each caller is expected to play its idle sound 1 to 3 times, not once a
		// second.
		Run(16);
		Assert.InRange(hunter.audio.oneShots, 1, 3);
		Assert.InRange(archer.audio.oneShots, 1, 3);
	}

	[Fact]
	public void ArcherLeavesItsJumpFramesOnLandingFromAJumpAttack()
	{
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		GameObject archer = Make("Archer(Clone)", null, typeof(CharacterController), typeof(MeshRenderer), typeof(projectileEnemyBehavior), typeof(projectileEnemyAnimator));
		// Starts at y 4 so the archer first falls onto the floor.
		archer.transform.position = new Vector3(0, 4, 0.5f);
		projectileEnemyAnimator a = archer.GetComponent<projectileEnemyAnimator>();
		a.walkTextures = a.runTextures = a.attackTextures = a.idleTextures = Frames(6);
		a.jumpTextures = Frames(4);
		Run(0.1f);
		archer.SendMessage("jumpAttack");
		Run(0.7f);
		// 0.7 s after the jump attack the archer has landed and shows a frame that is not one of
		// its 4 jump frames.
		Assert.DoesNotContain(archer.renderer.material.mainTexture, a.jumpTextures);
	}
}
