using UnityEngine;
using Xunit;

public class EnemyTests : Scene
{
	/// <summary>The main level's floor, camera, GUI and the deer at x 0 (its controls wake after 4.25 s).</summary>
	internal static GameObject Deer()
	{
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

	internal static GameObject Trigger(string name, Transform parent, Vector3 size, float x = 0)
	{
		GameObject t = Make(name, parent, typeof(BoxCollider));
		t.collider.isTrigger = true;
		t.transform.localPosition = new Vector3(x, 0, 0);
		t.transform.localScale = size;
		return t;
	}

	[Fact]
	public void WolfBitesTheDeerWhoseAttacksKillIt()
	{
		GameObject deer = Deer();
		karmaManager karma = GameObject.Find("GUI").AddComponent<karmaManager>();
		karma.alignmentStatus = Make("status", karma.transform, typeof(GUIText)).guiText;
		karma.darkBar = karma.lightBar = Make("bar", karma.transform, typeof(GUITexture)).guiTexture;

		// A wolf as a chunk spawns it: body and hit box, its aggro trigger and the bite before its mouth.
		GameObject wolf = Make("Wolf(Clone)", null, typeof(CharacterController), typeof(BoxCollider), typeof(AudioSource), typeof(MeshRenderer),
			typeof(groundEnemyBehavior), typeof(groundEnemyAnimator), typeof(enemyHealth));
		wolf.tag = "Enemy";
		wolf.GetComponent<BoxCollider>().isTrigger = true;
		wolf.transform.position = new Vector3(8, 1.5f, 0.5f);
		groundEnemyAnimator a = wolf.GetComponent<groundEnemyAnimator>();
		a.walkTextures = a.runTextures = a.jumpTextures = a.attackTextures = a.idleTextures = Frames(6);
		enemyHealth h = wolf.GetComponent<enemyHealth>();
		h.canHurt = true;
		h.healthAmount = 2;
		h.reincarnationType = 3;
		h.hurtMaterial = new Material();
		h.deathAnimation = Engine.Prefab(new GameObject("meat"));
		Trigger("aggroCollider", wolf.transform, new Vector3(16, 4, 4)).AddComponent<aggroTarget>().player = true;
		attackScript bite = Trigger("bite", wolf.transform, new Vector3(0.6f, 0.6f, 1), 0.8f).AddComponent<attackScript>();
		bite.bloodAnimation = Engine.Prefab(new GameObject("blood"));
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
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("lightKarma2"));
		Assert.Equal("Kind", karma.alignmentStatus.text);
		Assert.Equal(3, PlayerPrefs.GetInt("lastKill2"));
	}
}
