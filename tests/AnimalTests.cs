using UnityEngine;
using Xunit;

public class AnimalTests : Scene
{
	[Fact]
	public void AnimalFallsOntoABlockThenWalksIntoEssence()
	{
		GameObject cam = Make("001 - Camera");
		Make("Gameplay Camera", cam.transform, typeof(Camera));
		GameObject block = Make("Block", null, typeof(BoxCollider));
		block.transform.position = new Vector3(0, 0, 0.5f);
		block.transform.localScale = new Vector3(40, 1, 4);
		GameObject animal = Make("Animal", null, typeof(CharacterController), typeof(AudioSource), typeof(animalPlayerControls));
		animal.tag = "Player";
		animal.transform.position = new Vector3(0, 3, 0);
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
		Assert.True(essence == null);
		Assert.NotNull(GameObject.Find("Take(Clone)"));
	}
}
