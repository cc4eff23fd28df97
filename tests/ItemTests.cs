using UnityEngine;
using Xunit;

public class ItemTests : Scene
{
	/// <summary>Stands in for the deer's controller, which takes the bar's power button.</summary>
	class Deer : MonoBehaviour { public Vector2 used; void checkAssignType(Vector2 slot) { used = slot; } }

	static GUITexture X(string name, Transform parent, float x, System.Type script = null)
	{
		GUITexture t = Make(name, parent, script == null ? new[] { typeof(GUITexture) } : new[] { typeof(GUITexture), script }).guiTexture;
		t.transform.position = new Vector3(x, 0.5f, 1);
		t.pixelInset = new Rect(-10, -10, 20, 20);
		return t;
	}

	static void Key(string key, bool button = false)
	{
		if (button) Input.SetButton(key, true); else Input.SetKey(key, true);
		Run(0.05f);
		if (button) Input.SetButton(key, false); else Input.SetKey(key, false);
		Run(0.05f);
	}

	static void Mouse(GUITexture at, bool down)
	{
		Input.mousePosition = new Vector3(at.transform.position.x * 1280, 360, 0);
		Run(0.05f);
		Input.SetMouseButton(0, down);
		Run(0.05f);
	}

	[Fact]
	public void PickedItemIsAssignedSelectedAndUsed()
	{
		PlayerPrefs.SetInt("saveNum", 2);
		Make("Gameplay Camera", Make("001 - Camera").transform, typeof(Camera));
		GameObject player = Make("Player", null, typeof(CharacterController), typeof(Deer));
		player.tag = "Player";
		player.transform.position = new Vector3(10, 0, 0);
		GameObject item = Make("item", null, typeof(BoxCollider));
		item.tag = "pickup";
		item.AddComponent<BoxCollider>().isTrigger = true;
		itemPickup pickup = item.AddComponent<itemPickup>();
		pickup.itemId = 3;
		pickup.guiAnimation = Engine.Prefab(Make("Icon", null, typeof(GUITexture), typeof(addItemGUI)));
		pickup.takeParticle = Engine.Prefab(new GameObject("Take"));

		GameObject gui = Make("GUI");
		inventoryManager inv = Make("journal", gui.transform, typeof(GUITexture), typeof(inventoryManager)).GetComponent<inventoryManager>();
		gameplaySelector bar = Make("bar", gui.transform, typeof(gameplaySelector)).GetComponent<gameplaySelector>();
		inv.slots = new GUITexture[15]; inv.assigns = new GUITexture[6]; bar.slots = new GUITexture[6]; bar.amounts = new GUIText[6];
		for (int i = 0; i < 15; i++) inv.slots[i] = X("slot" + (i + 1), inv.transform, 0.02f + i * 0.03f, typeof(assign));
		for (int i = 0; i < 6; i++)
		{
			inv.assigns[i] = X("assign" + (i + 1), inv.transform, 0.6f + i * 0.03f, typeof(assign));
			bar.slots[i] = X("barSlot", bar.transform, 0.3f + i * 0.05f);
			bar.amounts[i] = Make("amount", bar.transform, typeof(GUIText)).guiText;
		}
		inv.barSlots = bar.slots; inv.powers = inv.skills = new GUITexture[0];
		inv.textures = new[] { new Texture(), new Texture(), new Texture(), new Texture() };
		inv.info = new[] { "", "", "", "Moonflower" };
		inv.infoText = Make("info", inv.transform, typeof(GUIText)).guiText;
		GUITexture close = X("close", inv.transform, 0.9f, typeof(closeJournal));
		bar.selector = X("selector", bar.transform, 0);
		bar.mobilePowerButton = X("power", bar.transform, 0.95f);

		Run(0.6f);
		player.transform.position = Vector3.zero;
		Run(0.1f);
		Assert.True(item == null);
		Assert.Equal(3, PlayerPrefs.GetInt("slot1Id2"));
		Assert.Equal(1, PlayerPrefs.GetInt("slot1Amount2"));

		Key("tab");
		Assert.Equal(0, Time.timeScale);
		Mouse(inv.slots[0], true);
		Assert.Equal("Moonflower", inv.infoText.text);
		Mouse(inv.assigns[1], false);
		Assert.Equal(0, PlayerPrefs.GetInt("slot1Id2"));
		Assert.Equal(3, PlayerPrefs.GetInt("assign2Id2"));
		Assert.Same(inv.textures[3], bar.slots[1].texture);
		Assert.Equal(bar.slots[1].transform.position.x, bar.selector.transform.position.x);

		Mouse(close, true);
		Mouse(close, false);
		Assert.Equal(1, Time.timeScale);
		Assert.False(inv.slots[0].enabled);
		Key("1");
		Key("key1barright", true);
		Key("key1power", true);
		Assert.Equal(new Vector2(2, 3), player.GetComponent<Deer>().used);
	}
}
