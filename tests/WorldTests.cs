/*
 * These tests drive the terrain generator in a small scene built from boxes and check what it
 * writes to slot 1's save file. Slot seeds the save, Block shapes each chunk, and Level rebuilds
 * the generator, terrain and deer; a test then moves the deer forward in steps of 3, running the
 * scene 0.2 s after each step. Chunks reads back the spawned blocks through the terrain field. The
 * reload tests register Level on Engine.levelLoaded so that the reloaded scene gets a fresh
 * generator and terrain from the save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Scene
{
	/// <summary>
	/// Set by Level and read by Chunks; a reload calls Level again, so Chunks then searches the new
	/// terrain.
	/// </summary>
	GameObject terrain;

	// A chunk: ground from its Start Point (raised 2) to its End Point (raised 3), the way blocks are laid out.
	static GameObject Block(string name, float length)
	{
		GameObject b = Make(name, null, typeof(blockId));
		GameObject ground = Make("Ground", b.transform, typeof(BoxCollider));
		// The ground box is centred at half the length, so it spans x 0 to length and its top is
		// at y 2, which is the Start Point's height.
		ground.transform.localPosition = new Vector3(length / 2, 1.5f, 0);
		ground.transform.localScale = new Vector3(length, 1, 4);
		Make("Start Point", b.transform).transform.localPosition = new Vector3(0, 2, 0);
		Make("End Point", b.transform).transform.localPosition = new Vector3(length, 3, 0);
		return b;
	}

	// The level: the generator, the terrain with the three fixed starting blocks, and the deer.
	GameObject Level(GameObject[] orchard)
	{
		GameObject main = Make("MainTerrain", Make("Generators").transform);
		mainTerrain m = main.AddComponent<mainTerrain>();
		main.AddComponent<xmlManager>();
		m.orchardTerrain = orchard;
		// Leaves orchard as the only biome with any blocks, so every chunk the generator picks
		// comes from the given array.
		m.cliffTerrain = m.swampTerrain = m.snowTerrain = m.caveTerrain = m.desertTerrain = new GameObject[0];
		m.terrain = terrain = Make("Terrain");
		for (int i = 0; i < 3; i++)
		{
			GameObject b = Block("orchard-start", 37);
			b.transform.parent = terrain.transform;
			// The three 37-long blocks sit at x 0, 37 and 74 with ids 0 to 2, matching the three
			// lines Slot writes.
			b.transform.position = new Vector3(37 * i, 0, 0);
			b.GetComponent<blockId>().id = i;
		}
		GameObject deer = Make("Deer", null, typeof(playerLocation));
		deer.tag = "Player";
		// The deer starts at x 2, above block 0, which spans x 0 to 37.
		deer.transform.position = new Vector3(2, 60, 0);
		return deer;
	}

	/// <summary>
	/// Ids above 2 leave out the three fixed starting blocks, so this returns only spawned chunks,
	/// in id order.
	/// </summary>
	blockId[] Chunks() { return terrain.GetComponentsInChildren<blockId>().Where(b => b.id > 2).OrderBy(b => b.id).ToArray(); }

	// A fresh slot 1, written as menuManager.newGame writes it; gives its save file.
	string Slot()
	{
		// Slot 1 is why every key read here ends in 1 and the file is SaveData1.xml.
		PlayerPrefs.SetInt("saveNum", 1);
		PlayerPrefs.SetInt("playerBlock1", -1);
		string file = folder + "/SaveData1.xml";
		File.WriteAllText(file, "<0><type>orchard-save-large01(Clone)</type><x>0</x><y>0</y><z>0</z></0>\n"
			+ "<1><type>orchard-uncommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>\n"
			+ "<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>\n");
		return file;
	}

	[Fact]
	public void WalkingForwardSpawnsSavedChunksThatALoadRebuilds()
	{
		string file = Slot();
		GameObject[] orchard = new[] { Block("orchard-entrance01", 20), Block("orchard-common-a01", 30), Block("orchard-common-b01", 25), Block("orchard-exit01", 20) }.Select(Engine.Prefab).ToArray();
		GameObject deer = Level(orchard);

		// A total of 100 steps, from x 2 to 299, with 20 s of running in all.
		for (float x = 2; x < 300; x += 3)
		{
			deer.transform.position = new Vector3(x, 60, 0);
			Run(0.2f);
		}
		int p = PlayerPrefs.GetInt("playerBlock1");
		Assert.True(p > 8);
		string[] lines = File.ReadAllLines(file);
		// The save holds ids 0 through p+3, which is three blocks past the player's block p.
		Assert.Equal(p + 4, lines.Length);
		blockId[] chunks = Chunks();
		// Seven chunks stay in the scene: three behind the player's block, the player's own and
		// three ahead; for p = 10 that is ids 7 to 13.
		Assert.Equal(Enumerable.Range(p - 3, 7), chunks.Select(c => c.id));
		// The first spawned block is the biome's entrance, saved at line index 3 with the position
		// the generator gave it.
		Assert.Equal("<3><type>orchard-entrance01(Clone)</type><x>111.5</x><y>-2</y><z>0</z></3>", lines[3]);
		Vector3 end = Vector3.zero;
		for (int i = 0; i < chunks.Length; i++)
		{
			Transform c = chunks[i].transform;
			// Each spawned chunk's Start Point must meet the previous chunk's End Point, so the
			// chunks join up with no gaps.
			if (i > 0) Assert.Equal(end, c.Find("Start Point").position);
			end = c.Find("End Point").position;
			// Line index equals the block id, and the saved x and y equal the chunk's world
			// position.
			Assert.Equal("<" + chunks[i].id + "><type>" + c.name + "</type><x>" + c.position.x + "</x><y>" + c.position.y + "</y><z>0</z></" + chunks[i].id + ">", lines[chunks[i].id]);
		}

		// Name, id and position together must come back unchanged after the reload.
		string[] saved = chunks.Select(c => c.id + c.name + c.transform.position).ToArray();
		Engine.levelLoaded += level => Level(orchard);
		Application.LoadLevel("mainLevel");
		Run(1);
		Assert.Equal(saved, Chunks().Select(c => c.id + c.name + c.transform.position));
	}

	[Fact]
	public void ATakenRelicBringsAltarsThatShowItAndPowerStatues()
	{
		// A boss's relic where it fell, the hint box, and the orchard's blocks with an altar (one relic spot) and a statue.
		string file = Slot();
		Make("Gameplay Camera", Make("001 - Camera").transform, typeof(Camera));
		GameObject relic = Make("Relic1", null, typeof(BoxCollider));
		relic.tag = "pickup";
		relic.AddComponent<BoxCollider>().isTrigger = true;
		relic.transform.position = new Vector3(6, 60, 0);
		itemPickup pickup = relic.AddComponent<itemPickup>();
		pickup.relic = true;
		pickup.guiAnimation = Engine.Prefab(Make("Icon", null, typeof(GUITexture), typeof(addItemGUI)));
		pickup.takeParticle = Engine.Prefab(new GameObject("Take"));
		tutorialManager hint = Make("tutorialBox", null, typeof(GUITexture), typeof(tutorialManager)).GetComponent<tutorialManager>();
		hint.line1 = Make("Line1", hint.transform, typeof(GUIText)).guiText;
		hint.line2 = Make("Line2", hint.transform, typeof(GUIText)).guiText;
		GameObject altar = Block("orchard-altar01", 20);
		altarManager a = Make("Altar", altar.transform, typeof(BoxCollider), typeof(AudioSource), typeof(altarManager)).GetComponent<altarManager>();
		// The altar's collider is a trigger, so the deer can walk into it.
		a.collider.isTrigger = true;
		a.transform.localPosition = new Vector3(10, 3, 0);
		// One relic spot; its renderer shows whether the taken relic is displayed.
		a.relics = new[] { Make("relic", altar.transform, typeof(MeshRenderer)) };
		a.sounds = new[] { new AudioClip() };
		a.particles = Make("particles", altar.transform);
		GameObject deer = Level(new[] { Block("orchard-entrance01", 20), Block("orchard-common-a01", 30), Block("orchard-exit01", 20), altar, Block("cliff-statue-light01", 20) }.Select(Engine.Prefab).ToArray());
		deer.AddComponent<CharacterController>();

		// The deer takes the relic: one relic and one power rank more, and the first relic's hint.
		Run(0.6f);
		deer.transform.position = relic.transform.position;
		Run(0.1f);
		Assert.True(relic == null);
		Assert.Equal(1, PlayerPrefs.GetInt("relicStage1"));
		Assert.Equal(1, PlayerPrefs.GetInt("powerLimit1"));
		Assert.Equal("You found your first relic!", hint.line1.text);

		// Walking on, a light statue (rank 0 under the limit) and an altar spawn; at the altar the relic shows.
		for (float x = 2; x < 3000 && (!File.ReadAllText(file).Contains("statue") || GameObject.Find("orchard-altar01(Clone)") == null); x += 3)
		{
			deer.transform.position = new Vector3(x, 60, 0);
			Run(0.2f);
		}
		Assert.Contains("cliff-statue-light01(Clone)", File.ReadAllText(file));
		altarManager shown = GameObject.Find("orchard-altar01(Clone)").transform.Find("Altar").GetComponent<altarManager>();
		Assert.False(shown.relics[0].renderer.enabled);
		deer.transform.position = shown.transform.position;
		Run(2.5f);
		// After 2.5 s standing at the altar, the relic spot is shown.
		Assert.True(shown.relics[0].renderer.enabled);
	}

	[Fact]
	public void AtThePowerLimitOnOneSideOnlyTheOtherSidesStatueIsOffered()
	{
		// One relic, one dark power and none of light, but light karma: the ice statue is past the limit.
		PlayerPrefs.SetInt("powerLimit1", 1);
		// The dark rank already equals the limit of 1, so the dark statue is not offered even
		// though light karma is higher.
		PlayerPrefs.SetInt("darkPowerRank1", 1);
		PlayerPrefs.SetFloat("lightKarma1", 3);
		string saved = FirstStatue("snow-statue-ice01");
		Assert.Contains("cliff-statue-light01(Clone)", saved);
		Assert.DoesNotContain("ice", saved);
	}

	// An orchard with a dark and the light statue, walked until a statue spawns; gives the save file's text.
	string FirstStatue(string dark)
	{
		string file = Slot();
		GameObject deer = Level(new[] { Block("orchard-entrance01", 20), Block("orchard-common-a01", 30), Block("orchard-exit01", 20), Block(dark, 20), Block("cliff-statue-light01", 20) }.Select(Engine.Prefab).ToArray());
		// Walking ends at the first statue in the save, or at x 3000 if none comes.
		for (float x = 2; x < 3000 && !File.ReadAllText(file).Contains("statue"); x += 3)
		{
			deer.transform.position = new Vector3(x, 60, 0);
			Run(0.2f);
		}
		return File.ReadAllText(file);
	}

	[Fact]
	public void MoreDarkKarmaOffersTheDarkStatue()
	{
		PlayerPrefs.SetInt("powerLimit1", 1);
		// No rank is set here, so both sides are under the limit and the higher dark karma picks
		// the dark statue.
		PlayerPrefs.SetFloat("darkKarma1", 99.9f);
		PlayerPrefs.SetFloat("lightKarma1", 0.1f);
		Assert.Contains("cave-statue-fire01(Clone)", FirstStatue("cave-statue-fire01"));
	}

	// Walks the deer from x to before, a step at a time.
	static void Walk(GameObject deer, float x, float before)
	{
		for (; x < before; x += 3)
		{
			deer.transform.position = new Vector3(x, 60, 0);
			Run(0.2f);
		}
	}

	[Fact]
	public void AGameResumedMidBiomeGetsNoSecondEntrance()
	{
		string file = Slot();
		GameObject[] orchard = new[] { Block("orchard-entrance01", 20), Block("orchard-common-a01", 30), Block("orchard-exit01", 20) }.Select(Engine.Prefab).ToArray();
		GameObject deer = Level(orchard);
		Walk(deer, 2, 150);
		// Reassigning deer makes the second walk move the reloaded deer, not the old one.
		Engine.levelLoaded += level => deer = Level(orchard);
		Application.LoadLevel("mainLevel");
		Run(1);
		// The walk goes on from wherever the reloaded deer stands.
		Walk(deer, deer.transform.position.x, 240);
		string[] lines = File.ReadAllLines(file);
		// With blocks of 20, 30 and 20, the orchard run ends with its exit at id 10.
		Assert.StartsWith("<10><type>orchard-exit01", lines.Last());
		// Only one entrance is saved, so resuming inside the biome does not start it again.
		Assert.Single(lines, l => l.Contains("entrance"));
	}

	[Fact]
	public void ABiomeWithoutEntranceOrExitGoesOnWithItsBlocks()
	{
		string file = Slot();
		// With only common blocks, the generator has no entrance or exit to place.
		GameObject deer = Level(new[] { Block("orchard-common-a01", 30), Block("orchard-common-b01", 25) }.Select(Engine.Prefab).ToArray());
		Walk(deer, 2, 400);
		// The save has more than 12 lines, so generation went on past the three starting blocks.
		Assert.True(File.ReadAllLines(file).Length > 12);
	}

	[Fact]
	public void AnObjectWithNothingBelowIsRemoved()
	{
		// The ground spans x 0 to 10 at a top height of 2, and no generator is built here.
		Block("orchard-common-a01", 10);
		GameObject standing = Make("Apple", null, typeof(BoxCollider), typeof(checkForDestroy));
		// The apple at x 5 stands above the ground.
		standing.transform.position = new Vector3(5, 3, 0);
		GameObject loose = Make("Apple", null, typeof(BoxCollider), typeof(checkForDestroy));
		// The apple at x 12 is past the ground's end and has nothing beneath it.
		loose.transform.position = new Vector3(12, 3, 0);
		Run(3.1f);
		Assert.True(standing != null);
		Assert.True(loose == null);
	}
}
