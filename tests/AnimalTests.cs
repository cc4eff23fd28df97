/*
 * Builds a scene of a camera, a wide floor block and a player-tagged animal, then steps simulated
 * time and button presses. It checks that the animal lands on the block, walks through a pickup
 * that is then gone and has left a copy of its particle prefab, and earns one experience point a
 * jump.
 */
using UnityEngine;
using Xunit;

public class AnimalTests : Scene
{
	/// <summary>The camera, a block 40 wide and an animal above it.</summary>
	static GameObject Animal()
	{
		GameObject cam = Make("001 - Camera");
		Make("Gameplay Camera", cam.transform, typeof(Camera));
		GameObject block = Make("Block", null, typeof(BoxCollider));
		block.transform.position = new Vector3(0, 0, 0.5f);
		// The block is 1 high around y 0, so its top is at 0.5; the controller's default capsule
		// reaches 1 below its centre, so the animal comes to rest at y 1.5.
		block.transform.localScale = new Vector3(40, 1, 4);
		GameObject animal = Make("Animal", null, typeof(CharacterController), typeof(AudioSource), typeof(animalPlayerControls));
		animal.tag = "Player";
		animal.transform.position = new Vector3(0, 3, 0);
		return animal;
	}

	[Fact]
	public void AnimalFallsOntoABlockThenWalksIntoEssence()
	{
		GameObject animal = Animal();
		GameObject essence = Make("Essence", null, typeof(BoxCollider));
		essence.tag = "pickup";
		essence.AddComponent<BoxCollider>().isTrigger = true;
		essence.AddComponent<essencePickup>().takeParticle = Engine.Prefab(new GameObject("Take"));
		essence.transform.position = new Vector3(4, 1.5f, 0.5f);

		Run(2);
		Assert.True(animal.GetComponent<CharacterController>().isGrounded);
		Assert.Equal(1.5f, animal.transform.position.y, 2);
		Assert.Equal(0f, animal.transform.position.x, 2);

		Run(2.5f);
		Input.SetButton("key1right", true);
		Run(1);
		Assert.True(animal.transform.position.x > 4);
		// Compared with == rather than Assert.Null because a destroyed object equals null only
		// through the engine's overloaded operator.
		Assert.True(essence == null);
		Assert.NotNull(GameObject.Find("Take(Clone)"));
	}

	/// <summary>One press, one jump: after landing with the second jump unused, and from the ground under water.</summary>
	[Fact]
	public void DoubleJumperJumpsOnceAPressFromTheGround()
	{
		GameObject animal = Animal();
		animalPlayerControls controls = animal.GetComponent<animalPlayerControls>();
		controls.canDoubleJump = true;
		controls.dust = Engine.Prefab(new GameObject("Dust"));
		animal.AddComponent<playerStats>();
		animal.AddComponent<MeshRenderer>();
		animalPlayerAnimator look = animal.AddComponent<animalPlayerAnimator>();
		look.idleTextures = look.runTextures = look.jumpTextures = look.resTextures = new Texture[4];
		look.waterSplash = Make("splash", animal.transform, typeof(ParticleSystem));
		Make("GUI");
		Run(4.5f);
		for (int i = 0; i < 2; i++) { Input.SetButton("key1jump", true); Run(0.05f); Input.SetButton("key1jump", false); Run(1.5f); }
		Assert.Equal(2, PlayerPrefs.GetInt("experience0"));

		GameObject water = Make("underwater", null, typeof(BoxCollider));
		water.GetComponent<BoxCollider>().isTrigger = true;
		// Centred at the origin and 10 high, the trigger spans y -5 to 5, so the resting animal at
		// y 1.5 is inside it.
		water.transform.localScale = new Vector3(40, 10, 4);
		Run(0.5f);
		Input.SetButton("key1jump", true); Run(0.05f); Input.SetButton("key1jump", false); Run(2);
		Assert.Equal(3, PlayerPrefs.GetInt("experience0"));
	}
}
