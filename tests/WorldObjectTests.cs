/*
 * Checks objects in the world around the deer: a crate broken only by a dash attack once the power
 * is learned, platform-specific objects, a block pushed along with dust, thorns that hurt, and
 * spikes that kill wolves except those marked with spikesDontHurt. The constructor builds a floor,
 * GUI, camera and a deer on save slot 1, then runs 4.3 s before each test.
 */
using UnityEngine;
using Xunit;

public class WorldObjectTests : Scene
{
	readonly GameObject deer;

	// A main level's floor, GUI and gameplay camera, and the deer (which pushes objects) awake on the floor.
	public WorldObjectTests()
	{
		PlayerPrefs.SetInt("saveNum", 1);
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(100, 1, 10);
		Make("GUI");
		Make("Gameplay Camera", Make("001 - Camera").transform, typeof(Camera));
		deer = Make("Player", null, typeof(CharacterController), typeof(AudioSource), typeof(baseActions), typeof(playerStats), typeof(objectPusher));
		deer.transform.position = new Vector3(0, 1.5f, 0.5f);
		Run(4.3f);
	}

	// The deer runs right a moment, then attacks.
	void Attack()
	{
		// Running right for 0.1 s before the skill press makes the attack a lunge toward the crate
		// at x = 4.
		Input.SetButton("key1right", true);
		Run(0.1f);
		Input.SetButton("key1skill", true);
		Run(0.5f);
		Input.SetButton("key1skill", false);
		Input.SetButton("key1right", false);
	}

	[Fact]
	public void DeerDashesIntoACrateItBreaksAndDropsItsItem()
	{
		GameObject crate = Make("Crate", null, typeof(BoxCollider), typeof(objectHealth));
		crate.collider.isTrigger = true;
		crate.transform.position = new Vector3(4, 1.5f, 0.5f);
		objectHealth health = crate.GetComponent<objectHealth>();
		health.deathPrefab = Engine.Prefab(new GameObject("Splinters"));
		health.itemDrop = new[] { Engine.Prefab(Make("Acorn", null, typeof(Rigidbody))) };
		health.useDropLimit = false;

		// Without the dash power its lunge leaves the crate whole.
		Attack();
		Assert.True(crate != null);
		// Walking left for 0.6 s moves the deer back from the crate before the second attack.
		Input.SetButton("key1left", true);
		Run(0.6f);
		Input.SetButton("key1left", false);

		// An elder teaches the dash.
		PlayerPrefs.SetInt("dashPower1", 1);
		// Sending addPower after dashPower1 is set is what lets the second attack break the crate.
		deer.SendMessage("addPower");
		Attack();
		Assert.True(crate == null);
		Assert.NotNull(GameObject.Find("Splinters(Clone)"));
		// The acorn drop is found above y = 2, higher than the crate's 1.5.
		Assert.True(GameObject.Find("Acorn(Clone)").transform.position.y > 2);
	}

	[Fact]
	public void AnObjectForAndroidStaysOnAndroidOnly()
	{
		// The platform is set before the objects are made, so their start sees Android.
		Application.platform = RuntimePlatform.Android;
		GameObject android = Make("Pad", null, typeof(platformActivate)), ios = Make("Tilt", null, typeof(platformActivate));
		android.GetComponent<platformActivate>().forAndroid = true;
		ios.GetComponent<platformActivate>().forIos = true;
		Run(0.1f);
		Assert.True(android.activeSelf);
		Assert.False(ios.activeSelf);
	}

	[Fact]
	public void DeerPushesABlockThenThornsHurtIt()
	{
		GameObject block = Make("Block", null, typeof(BoxCollider), typeof(Rigidbody), typeof(AudioSource), typeof(blockDust));
		block.transform.position = new Vector3(3, 1, 0.5f);
		ParticleSystem dust = Make("Dust", block.transform, typeof(ParticleSystem)).particleSystem;
		block.GetComponent<blockDust>().dust = dust.gameObject;
		Input.SetButton("key1right", true);
		Run(1);
		Input.SetButton("key1right", false);
		// One second of running right from x = 0 pushes the block from 3 past 5 and starts its
		// dust.
		Assert.True(block.transform.position.x > 5);
		Assert.True(dust.isPlaying);

		// Standing in thorns hurts once a quarter second.
		GameObject thorns = Make("Thorns", null, typeof(BoxCollider), typeof(objectDamage));
		thorns.collider.isTrigger = true;
		// destroyOnTouch is off, so the thorns remain for repeated damage; after 0.6 s the health
		// for slot 1 reads 7.
		thorns.GetComponent<objectDamage>().destroyOnTouch = false;
		thorns.transform.position = deer.transform.position;
		Run(0.6f);
		Assert.Equal(7, PlayerPrefs.GetInt("health1"));
	}

	[Fact]
	public void SpikesKillAWolfUnlessSpikesDontHurtIt()
	{
		// Spikes are thorns (hurtTrigger) tagged "spikes": an enemy in them dies outright.
		GameObject spikes = Make("Spikes", null, typeof(BoxCollider), typeof(hurtTrigger));
		spikes.tag = "spikes";
		spikes.collider.isTrigger = true;
		spikes.transform.position = new Vector3(-10, 1.5f, 0.5f);
		spikes.transform.localScale = new Vector3(6, 1, 4);
		GameObject[] wolves = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			wolves[i] = Make("Wolf(Clone)", null, typeof(CharacterController), typeof(MeshRenderer), typeof(enemyHealth));
			wolves[i].tag = "Enemy";
			// Wolves at x = -12 and -8 both stand inside the spikes, which are centred at -10 and
			// 6 wide.
			wolves[i].transform.position = new Vector3(-12 + 4 * i, 2, 0.5f);
			wolves[i].GetComponent<enemyHealth>().deathAnimation = Engine.Prefab(new GameObject("meat"));
		}
		wolves[1].GetComponent<enemyHealth>().spikesDontHurt = true;
		Run(2);
		// Only the wolf without spikesDontHurt is destroyed within 2 s.
		Assert.True(wolves[0] == null);
		Assert.True(wolves[1] != null);
	}
}
