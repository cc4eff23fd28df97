/*
 * Sets up the deer left of an elder whose glowing child teaches a power, and both tests share this
 * scene. One test checks that talking to the elder grants the double jump, seen as the jump peak
 * rising past 8. The other casts bar powers by number key to freeze, hurt and tame a wolf and to
 * light an urn, tracking the energy spent.
 */
using UnityEngine;
using Xunit;

public class PowerTests : Scene
{
	GameObject deer;

	static Texture[] Frames(int n)
	{
		Texture[] t = new Texture[n];
		for (int i = 0; i < n; i++) t[i] = new Texture();
		return t;
	}

	/// <summary>
	/// Unlike the other files' helpers, this leaves no wait after release, so callers add their own
	/// Run.
	/// </summary>
	static void Press(string button)
	{
		Input.SetButton(button, true);
		Run(0.05f);
		Input.SetButton(button, false);
	}

	// The deer on a floor, the gameplay camera, the GUI, the dialogue box and an elder with its glowing part.
	public PowerTests()
	{
		PlayerPrefs.SetInt("saveNum", 2);
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		Make("Gameplay Camera", Make("001 - Camera").transform, typeof(Camera)).transform.position = new Vector3(0, 2, -20);
		Make("GUI");
		dialogueManager box = Make("dialogueBox", null, typeof(GUITexture), typeof(AudioSource), typeof(dialogueManager)).GetComponent<dialogueManager>();
		box.dialogueText = Make("text", box.transform, typeof(GUIText)).guiText;
		box.downArrow = Make("arrow", box.transform, typeof(GUITexture)).guiTexture;
		box.okButton = Make("ok", box.transform, typeof(GUITexture)).guiTexture;

		deer = Make("Player", null, typeof(CharacterController), typeof(AudioSource), typeof(baseActions));
		deer.tag = "Player";
		deer.transform.position = new Vector3(-20, 1.5f, 0.5f);

		GameObject elder = Make("Elder", null, typeof(CharacterController), typeof(BoxCollider), typeof(AudioSource), typeof(MeshRenderer), typeof(elderDeer), typeof(elderAnimator));
		elder.transform.position = new Vector3(0, 1.5f, 0.5f);
		elder.GetComponent<BoxCollider>().isTrigger = true;
		elder.GetComponent<BoxCollider>().size = new Vector3(6, 2, 4);
		elder.GetComponent<elderDeer>().dialogue = new[] { "You have come far.", "Jump again in the air." };
		elder.GetComponent<elderAnimator>().stand = elder.GetComponent<elderAnimator>().idle = Frames(4);
		learnElder glow = Make("glow", elder.transform, typeof(MeshRenderer), typeof(ParticleSystem), typeof(AudioSource), typeof(learnElder)).GetComponent<learnElder>();
		glow.firstElder = true;
		glow.questId = 2;
		glow.questStage = 3;
		glow.textures = Frames(6);
		// Prefabs for the ray, the learned text and the ring; the test later finds the text as
		// Learned(Clone).
		glow.lightRay = Engine.Prefab(new GameObject("Ray"));
		glow.learnText = Engine.Prefab(Make("Learned", null, typeof(GUIText))).guiText;
		glow.learnGUI = Engine.Prefab(Make("Ring", null, typeof(GUITexture))).guiTexture;
	}

	// Jumps, and again near the top; gives the highest point reached.
	float DoubleJump()
	{
		// Samples the height once per 1/60 s for 90 frames, 1.5 s after the second press, keeping
		// the maximum.
		float top = 0;
		Press("key1jump");
		Run(0.3f);
		Press("key1jump");
		for (int i = 0; i < 90; i++)
		{
			Run(1 / 60f);
			top = Mathf.Max(top, deer.transform.position.y);
		}
		return top;
	}

	[Fact]
	public void ElderTeachesDoubleJump()
	{
		Run(4.5f);
		// Before the lesson the peak must stay below 8, the same bound that must be passed after
		// it.
		Assert.True(DoubleJump() < 8);

		// Running right for 1.3 s brings the deer from x = -20 into the elder's trigger box, which
		// is 6 wide around x = 0.
		Input.SetButton("key1right", true);
		Run(1.3f);
		Input.SetButton("key1right", false);
		Run(0.5f);
		Press("key1down");
		Run(1.5f);
		Assert.Equal("You have come far.\nJump again in the air.", GameObject.Find("dialogueBox/text").guiText.text);
		Press("key1down");
		Run(0.1f);

		// Learning sets jumpPower for slot 2, and sets the quest stage to the glow's questStage,
		// 3.
		Assert.Equal(1, PlayerPrefs.GetInt("jumpPower2"));
		Assert.Equal(3, PlayerPrefs.GetInt("questStage2"));
		Assert.Equal("Learned Double Jump", GameObject.Find("Learned(Clone)").guiText.text);
		Assert.True(DoubleJump() > 8);
	}

	[Fact]
	public void BarPowersFreezeHurtAndTameAWolfAndFireLightsAnUrn()
	{
		deer.AddComponent<playerStats>();
		// Bar slots 1, 2 and 10 hold powers 1, 2 and 3, and the other slots hold 0.
		deer.GetComponent<baseActions>().powerIds = new[] { 1, 2, 0, 0, 0, 0, 0, 0, 0, 3 };
		for (int i = 1; i <= 3; i++) PlayerPrefs.SetInt("assign" + i + "Id2", i);
		ItemTests.Journal(GameObject.Find("GUI"));
		GameObject fire = new GameObject("fire");
		fire.SetActive(false);
		urnFire urn = Make("urn", null, typeof(CapsuleCollider), typeof(urnFire)).GetComponent<urnFire>();
		urn.collider.isTrigger = true;
		urn.transform.position = deer.transform.position;
		urn.fire = fire;

		GameObject wolf = EnemyTests.Wolf(deer.transform.position.x + 2);
		wolf.GetComponent<BoxCollider>().size = new Vector3(12, 1, 1);
		groundEnemyAnimator a = wolf.GetComponent<groundEnemyAnimator>();
		a.frozenTexture = new Texture();
		enemyHealth h = wolf.GetComponent<enemyHealth>();
		h.healthAmount = 3;
		groundEnemyBehavior b = wolf.GetComponent<groundEnemyBehavior>();
		b.tameParticle = Make("tamed", wolf.transform);
		b.biteObject = wolf.transform.Find("bite").gameObject;
		// The wolf stays inactive during the 4.5 s start-up run and is woken just before casting.
		wolf.SetActive(false);
		Run(4.5f);
		wolf.SetActive(true);

		ItemTests.Key("2");
		ItemTests.Key("key1power", true);
		Assert.Same(a.frozenTexture, wolf.renderer.material.mainTexture);
		ItemTests.Key("1");
		ItemTests.Key("key1power", true);
		// Power 1 both lights the urn, which sits at the deer's position, and takes one health
		// from the wolf, from 3 to 2.
		Assert.True(fire.activeSelf);
		Assert.Equal(2, h.healthAmount);
		Run(0.5f);
		ItemTests.Key("3");
		ItemTests.Key("key1power", true);
		Assert.Equal("Friendly", wolf.tag);
		// After three casts, the energy for slot 2 lies between 1 and 2.
		Assert.InRange(PlayerPrefs.GetFloat("energy2"), 1, 2);

		// Too little energy left: nothing is cast.
		ItemTests.Key("1");
		ItemTests.Key("key1power", true);
		Assert.InRange(PlayerPrefs.GetFloat("energy2"), 1, 2);
	}
}
