using UnityEngine;
using Xunit;

public class NpcTests : Scene
{
	GameObject deer, cam, fader;
	dialogueManager box;

	// The main level's deer on a floor, the gameplay camera, the GUI and its dialogue box, and the generators.
	public NpcTests()
	{
		PlayerPrefs.SetInt("saveNum", 2);
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		cam = Make("Gameplay Camera", Make("001 - Camera").transform, typeof(Camera));
		fader = Make("essenceFader", Make("GUI").transform, typeof(GUITexture), typeof(essenceFader));
		Make("Generators");
		box = Make("dialogueBox", null, typeof(GUITexture), typeof(AudioSource), typeof(dialogueManager)).GetComponent<dialogueManager>();
		box.dialogueText = Make("text", box.transform, typeof(GUIText)).guiText;
		box.downArrow = Make("arrow", box.transform, typeof(GUITexture)).guiTexture;
		box.okButton = Make("ok", box.transform, typeof(GUITexture)).guiTexture;
		deer = Make("Player", null, typeof(CharacterController), typeof(AudioSource), typeof(baseActions));
		deer.tag = "Player";
		deer.transform.position = new Vector3(0, 2.5f, 0.5f);
	}

	static GameObject Trigger(string name, float x, System.Type script)
	{
		GameObject go = Make(name, null, typeof(MeshRenderer), typeof(BoxCollider), script);
		go.collider.isTrigger = true;
		go.transform.position = new Vector3(x, 1.5f, 0.5f);
		return go;
	}

	static void Press(string key, float seconds = 0.3f, float hold = 0.05f)
	{
		Input.SetButton(key, true);
		Run(hold);
		Input.SetButton(key, false);
		Run(seconds);
	}

	// A hermit beside the deer with a quest item, and a door to a room at (50, 20).
	static dialogueOnly Hermit(params string[] lines)
	{
		dialogueOnly npc = Trigger("Hermit", 0.5f, typeof(dialogueOnly)).GetComponent<dialogueOnly>();
		npc.questId = 3; npc.questStage = 1;
		npc.itemString = npc.messageAfterTalking = "";
		npc.dialogue = lines;
		npc.postDialogue = new string[0];
		npc.itemAfterTalking = Engine.Prefab(new GameObject("Feather"));
		return npc;
	}

	static doorTeleporter Door(float x)
	{
		doorTeleporter door = Trigger("Door", x, typeof(doorTeleporter)).GetComponent<doorTeleporter>();
		door.transform.localScale = new Vector3(3, 1, 1);
		door.arrow = Make("arrow", door.transform, typeof(MeshRenderer));
		door.destination = Make("inside");
		door.destination.transform.position = new Vector3(50, 20, 0.5f);
		Make("insideFloor", null, typeof(BoxCollider)).transform.position = new Vector3(50, 19, 0);
		return door;
	}

	[Fact]
	public void DeerTalksGetsTheQuestItemAndTakesADoor()
	{
		Hermit("a", "b", "c", "d", "e", "f", "g");
		doorTeleporter door = Door(8);

		Run(4.5f);
		Press("key1down", 0.9f);
		Assert.Equal(3, PlayerPrefs.GetInt("questNum2"));
		Assert.Equal("a\nb\nc\nd\ne\nf", box.dialogueText.text);
		Input.SetButton("key1right", true);
		Press("key1down");
		Assert.Equal("g", box.dialogueText.text);
		Assert.True(box.okButton.enabled);
		Assert.Equal(0, deer.transform.position.x, 1);
		Press("key1down");
		Assert.True(GameObject.Find("Feather(Clone)").transform.position.x == 0.5f);
		Run(0.2f);
		Input.SetButton("key1right", false);
		Run(0.3f);
		Assert.True(door.arrow.renderer.enabled);

		Press("key1down", 0.28f);
		Assert.True(fader.guiTexture.color.a >= 0.5f && deer.transform.position.x < 10);
		Run(0.4f);
		Assert.True(fader.guiTexture.color.a <= 0);
		Assert.Equal(new Vector3(50, 20.5f, 0.5f), deer.transform.position);
		Assert.Equal(new Vector2(50, 21), (Vector2)cam.transform.position);
	}

	// Up held on the stick in a door takes it once: the deer, once inside, runs off freely.
	[Fact]
	public void HoldingUpInADoorTakesItOnce()
	{
		Door(0);
		Run(4.5f);
		Input.SetAxis("p1vertical", 1);
		Run(0.45f);
		Input.SetAxis("p1vertical", 0);
		Input.SetButton("key1right", true);
		Run(0.4f);
		Assert.True(deer.transform.position.x > 51);
	}

	// The talk cut short in the box's opening wait or while it types a page ends there.
	[Theory]
	[InlineData(0.1f)]
	[InlineData(0.6f)]
	public void ATalkCutShortEndsThere(float after)
	{
		Hermit("a line typed a letter at a time");
		Run(4.5f);
		Press("key1down", after);
		box.SendMessage("proceed", false);
		Run(1);
		Assert.True(string.IsNullOrEmpty(box.dialogueText.text));
	}

	// An NPC that talks only once gives its item once; talked to again it only says its post dialogue.
	[Fact]
	public void AnNpcThatTalksOnlyOnceGivesItsItemOnce()
	{
		dialogueOnly npc = Hermit("a");
		npc.talkOnlyOnce = true;
		npc.postDialogue = new[] { "b" };
		Run(4.5f);
		Press("key1down", 0.9f);
		Press("key1down");
		Object.Destroy(GameObject.Find("Feather(Clone)"));
		Press("key1down", 0.9f);
		Assert.Equal("b", box.dialogueText.text);
		Press("key1down");
		Assert.Null(GameObject.Find("Feather(Clone)"));
	}

	// The witch shoots for 30 s: a deer that stays in her line of fire for 9 s is hit and must dodge longer, one that
	// runs off out of range at once gets the reward when it comes back to talk.
	[Theory]
	[InlineData(0f, true)]
	[InlineData(9f, false)]
	public void TheWitchRewardsADeerThatDodgedHerShotsFor30Seconds(float stay, bool rewarded)
	{
		deer.AddComponent(typeof(playerStats));
		witchOneBehavior witch = Trigger("Witch", 0.5f, typeof(witchOneBehavior)).GetComponent<witchOneBehavior>();
		witch.firstDialogue = new[] { "dodge" };
		witch.completedDialogue = new[] { "well done" };
		witch.projPos = Make("projPos", witch.transform);
		witch.projectile = Engine.Prefab(Make("Spell", null, typeof(BoxCollider), typeof(witchProjectile)));
		witch.projectile.collider.isTrigger = true;
		witch.rewardObject = Engine.Prefab(new GameObject("Charm"));

		Run(4.5f);
		Press("key1down", 0.9f);
		Press("key1down");
		Run(stay);
		Press("key1right", 28.9f - stay, 2.5f);
		Press("key1left", 0.3f, 2.5f);
		Press("key1down", 0.9f);
		Press("key1down");
		Assert.Equal(rewarded, GameObject.Find("Charm(Clone)") != null);
		Assert.Equal(rewarded, PlayerPrefs.GetInt("health2") == 10);
		Assert.Null(GameObject.Find("Spell(Clone)"));
	}
}
