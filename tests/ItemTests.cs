/*
 * Tests picking up items, moving them from the journal to the item bar, and using them with the
 * power button. X places a small GUITexture at a screen x fraction. Key taps a key or button, and
 * Mouse moves the pointer to a texture and sets the left button. Journal builds the inventory and
 * bar, and Pickup places a pickup with id 3. Other test classes reuse Key and Journal.
 */
using UnityEngine;
using Xunit;

public class ItemTests : Scene
{
	static GUITexture X(string name, Transform parent, float x, System.Type script = null)
	{
		GUITexture t = Make(name, parent, script == null ? new[] { typeof(GUITexture) } : new[] { typeof(GUITexture), script }).guiTexture;
		t.transform.position = new Vector3(x, 0.5f, 1);
		// The 20 × 20 pixel inset is centred on the position, so the pointer must land within 10
		// pixels of it.
		t.pixelInset = new Rect(-10, -10, 20, 20);
		return t;
	}

	internal static void Key(string key, bool button = false)
	{
		// Buttons and raw keys use separate input channels, so the caller says which; each state
		// holds for 0.05 s.
		if (button) Input.SetButton(key, true); else Input.SetKey(key, true);
		Run(0.05f);
		if (button) Input.SetButton(key, false); else Input.SetKey(key, false);
		Run(0.05f);
	}

	static void Mouse(GUITexture at, bool down)
	{
		// The pointer goes to the texture's x scaled by 1280 and to a fixed y of 360. The button
		// changes a step later, so hover is registered first.
		Input.mousePosition = new Vector3(at.transform.position.x * 1280, 360, 0);
		Run(0.05f);
		Input.SetMouseButton(0, down);
		Run(0.05f);
	}

	/// <summary>The journal (with its close button) and the item bar under the GUI, with a blank texture for ids 0-3.</summary>
	internal static inventoryManager Journal(GameObject gui)
	{
		inventoryManager inv = Make("journal", gui.transform, typeof(GUITexture), typeof(inventoryManager)).GetComponent<inventoryManager>();
		gameplaySelector bar = Make("bar", gui.transform, typeof(gameplaySelector)).GetComponent<gameplaySelector>();
		inv.slots = new GUITexture[15]; inv.assigns = new GUITexture[6]; bar.slots = new GUITexture[6]; bar.amounts = new GUIText[6];
		// Fifteen journal slots run from x 0.02 to 0.44; the six assign slots sit at x 0.6 to 0.75
		// and the bar slots at 0.3 to 0.55, so no targets overlap.
		for (int i = 0; i < 15; i++) inv.slots[i] = X("slot" + (i + 1), inv.transform, 0.02f + i * 0.03f, typeof(assign));
		for (int i = 0; i < 6; i++)
		{
			inv.assigns[i] = X("assign" + (i + 1), inv.transform, 0.6f + i * 0.03f, typeof(assign));
			bar.slots[i] = X("barSlot", bar.transform, 0.3f + i * 0.05f);
			bar.amounts[i] = Make("amount", bar.transform, typeof(GUIText)).guiText;
		}
		// Powers and skills are empty arrays.
		inv.barSlots = bar.slots; inv.powers = inv.skills = new GUITexture[0];
		inv.textures = EnemyTests.Frames(4);
		inv.info = new string[4];
		inv.infoText = Make("info", inv.transform, typeof(GUIText)).guiText;
		X("close", inv.transform, 0.9f, typeof(closeJournal));
		bar.selector = X("selector", bar.transform, 0);
		bar.mobilePowerButton = X("power", bar.transform, 0.95f);
		return inv;
	}

	static GameObject Pickup(float x)
	{
		GameObject item = Make("item", null, typeof(BoxCollider));
		item.tag = "pickup";
		// The pickup has a solid collider and a trigger collider.
		item.AddComponent<BoxCollider>().isTrigger = true;
		item.transform.position = new Vector3(x, 1.5f, 0.5f);
		itemPickup pickup = item.AddComponent<itemPickup>();
		pickup.itemId = 3;
		pickup.guiAnimation = Engine.Prefab(Make("Icon", null, typeof(GUITexture), typeof(addItemGUI)));
		pickup.takeParticle = Engine.Prefab(new GameObject("Take"));
		return item;
	}

	[Fact]
	public void PickedItemsAreAssignedSelectedAndUsed()
	{
		GameObject player = EnemyTests.Deer();
		player.AddComponent<MeshRenderer>();
		playerAnimator anim = player.AddComponent<playerAnimator>();
		anim.youngIdle = anim.youngWalk = anim.youngPush = anim.youngRun = anim.youngJump = anim.youngMisc = EnemyTests.Frames(8);
		anim.waterSplash = anim.sandSplash = anim.movableObjects = Make("splash", player.transform, typeof(ParticleSystem));
		anim.moonMat = new Material();
		anim.normalMat = new Material();
		baseActions deer = player.GetComponent<baseActions>();
		// The moonflower id matches the pickups' id 3. Its time of 2 s matches the Run(2) at the
		// end of the test.
		deer.moonflowerId = 3;
		deer.moonflowerTime = 2;
		GameObject item = Pickup(4), second = Pickup(6);

		GameObject gui = GameObject.Find("GUI");
		buffManager buffs = gui.AddComponent<buffManager>();
		buffs.icons = new GUITexture[8];
		for (int i = 0; i < 8; i++) buffs.icons[i] = Make("buff", gui.transform, typeof(GUITexture)).guiTexture;
		buffs.textures = EnemyTests.Frames(9);
		inventoryManager inv = Journal(gui);
		gameplaySelector bar = GameObject.Find("GUI/bar").GetComponent<gameplaySelector>();
		inv.info[3] = "Moonflower";
		GUITexture close = GameObject.Find("GUI/journal/close").guiTexture;

		Run(4.4f);
		Input.SetButton("key1right", true);
		Run(0.6f);
		Input.SetButton("key1right", false);
		Run(0.3f);
		// After the controls wake, 0.6 s of running right collects both pickups, at x 4 and 6,
		// into the first slot with amount 2.
		Assert.True(item == null && second == null);
		Assert.Equal(3, PlayerPrefs.GetInt("slot1Id2"));
		Assert.Equal(2, PlayerPrefs.GetInt("slot1Amount2"));

		Key("tab");
		// Opening the journal with tab pauses the game.
		Assert.Equal(0, Time.timeScale);
		Mouse(inv.slots[0], true);
		Assert.Equal("Moonflower", inv.infoText.text);
		// Pressing on slot 1 shows the item's info, and releasing over the second assign slot
		// moves the item to assign2. The second bar slot shows texture 3 and "2", and the selector
		// jumps there.
		Mouse(inv.assigns[1], false);
		Assert.Equal(0, PlayerPrefs.GetInt("slot1Id2"));
		Assert.Equal(3, PlayerPrefs.GetInt("assign2Id2"));
		Assert.Same(inv.textures[3], bar.slots[1].texture);
		Assert.Equal("2", bar.amounts[1].text);
		Assert.Equal(bar.slots[1].transform.position.x, bar.selector.transform.position.x);

		Mouse(close, true);
		Mouse(close, false);
		// Closing restores time and hides the journal slots.
		Assert.Equal(1, Time.timeScale);
		Assert.False(inv.slots[0].enabled);
		Key("1");
		Key("key1barright", true);
		Key("key1power", true);
		// Using one leaves 1 and clears the amount text. A buff icon appears, and the deer turns
		// invisible with the moon material.
		Assert.Equal(1, PlayerPrefs.GetInt("assign2Amount2"));
		Assert.Null(bar.amounts[1].text);
		Assert.Same(buffs.textures[5], buffs.icons[0].texture);
		Assert.Equal("invisible", player.tag);
		Assert.Same(anim.moonMat, player.renderer.material);

		// The last one empties the slot; the moonflower wears off.
		Key("key1power", true);
		Assert.Equal(0, PlayerPrefs.GetInt("assign2Id2"));
		Assert.Equal(0, PlayerPrefs.GetInt("assign2Amount2"));
		Run(2);
		Assert.Equal("Player", player.tag);
	}
}
