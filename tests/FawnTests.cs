/*
 * Tests a fawn's life from the heart that spawns it to following, eating, growing, sitting and
 * jumping a fire. Frames and Stage make blank textures and growth stages; each stage has 2 idle, 3
 * walk and 3 sit frames and one eating texture. The first test checks every phase in order on one
 * scene, and the second checks a lone fawn in front of a fire.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FawnTests : Scene
{
	static Texture[] Frames(int n) { return Enumerable.Range(0, n).Select(i => new Texture()).ToArray(); }
	static babyDeerAnimator.fawnStage Stage() { return new babyDeerAnimator.fawnStage { idleTextures = Frames(2), walkTextures = Frames(3), sitTextures = Frames(3), eatTexture = new Texture() }; }

	[Fact]
	public void HeartBloomsByTheDoeThenTheFawnFollowsEatsGrowsAndSits()
	{
		// This test's keys end in 0, matching the firstBaby0 read later.
		PlayerPrefs.SetInt("deerType0", 1);
		Make("tutorialBox");
		// Block 7 parents the ground and the heart.
		GameObject block = Make("Block", null, typeof(blockId));
		block.GetComponent<blockId>().id = 7;
		block.transform.position = new Vector3(0, 2, 0.5f);
		GameObject ground = Make("Ground", block.transform, typeof(BoxCollider));
		ground.transform.position = new Vector3(0, 0, 0.5f);
		ground.transform.localScale = new Vector3(80, 1, 4);
		GameObject deer = Make("Deer", null, typeof(BoxCollider));
		deer.tag = "Player";
		// The deer carries a solid collider and a separate trigger collider.
		deer.AddComponent<BoxCollider>().isTrigger = true;
		deer.transform.position = new Vector3(0, 1, 0.5f);
		GameObject doe = Make("Doe", null, typeof(CharacterController), typeof(femaleDeer));
		doe.tag = "Friendly";
		doe.transform.position = new Vector3(1.5f, 1.5f, 0.5f);
		doe.transform.localScale = new Vector3(2.5f, 2.5f, 1);
		doe.GetComponent<CharacterController>().radius = 0.2f;
		doe.GetComponent<CharacterController>().height = 0.8f;
		// The heart sits at x -4 as a child of the block.
		heart h = Make("Heart", block.transform, typeof(MeshRenderer), typeof(ParticleSystem), typeof(AudioSource), typeof(heart)).GetComponent<heart>();
		h.transform.position = new Vector3(-4, 1, 0.5f);
		h.textures = Frames(5);
		h.lightRay = Engine.Prefab(new GameObject("Ray"));
		doe.GetComponent<femaleDeer>().heart = h.gameObject;
		// The spawned fawn is looked up by the name babyDeer.
		GameObject fawnPrefab = Engine.Prefab(Make("Fawn", null, typeof(CharacterController), typeof(MeshRenderer), typeof(babyHealth), typeof(babyDeerAnimator), typeof(babyDeer)));
		fawnPrefab.tag = "Friendly";
		babyDeerAnimator.fawnStage[] stages = { Stage(), Stage() };
		fawnPrefab.GetComponent<babyDeerAnimator>().stages = stages;
		h.babyDeer = fawnPrefab;
		GameObject crumbs = Engine.Prefab(new GameObject("Crumbs"));
		// Five berries lie along the fawn's path at x 2.5, 4, 5.5, 7 and 8.5.
		for (int i = 0; i < 5; i++)
		{
			GameObject f = Make("Berry", null, typeof(food));
			f.tag = "Food";
			f.AddComponent<BoxCollider>().isTrigger = true;
			f.GetComponent<food>().eatParticles = crumbs;
			f.transform.position = new Vector3(2.5f + i * 1.5f, 1, 0.5f);
		}

		Run(3.5f);
		Assert.True(h.renderer.enabled);
		// After 3.5 s the heart shows its fourth frame and no fawn exists yet.
		Assert.Same(h.textures[3], h.renderer.material.mainTexture);
		Assert.Null(GameObject.Find("babyDeer"));
		Run(2);
		Assert.False(h.renderer.enabled);
		// 2 s later the heart is hidden, a light ray has spawned, and the fawn is out in its first
		// stage, showing the first idle frame.
		Assert.NotNull(GameObject.Find("Ray(Clone)"));
		GameObject fawn = GameObject.Find("babyDeer");
		Assert.Equal(1, PlayerPrefs.GetInt("firstBaby0"));
		Assert.Same(stages[0].idleTextures[0], fawn.renderer.material.mainTexture);

		deer.transform.position = new Vector3(14, 1, 0.5f);
		Run(8);
		// With the deer moved to x 14, 8 s later the fawn waits between 9 and 11. All five berries
		// are eaten, and it shows the second stage's idle or walk frames, so it has grown.
		Assert.InRange(fawn.transform.position.x, 9, 11);
		Assert.Null(GameObject.Find("Berry"));
		Assert.Contains(fawn.renderer.material.mainTexture, stages[1].idleTextures.Concat(stages[1].walkTextures));

		deer.transform.position = fawn.transform.position;
		Run(0.5f);
		Input.SetButton("key1down", true);
		Run(1);
		// One second of holding down on the deer shows the last of the stage's three sit frames.
		Assert.Same(stages[1].sitTextures[2], fawn.renderer.material.mainTexture);
	}

	[Fact]
	public void FawnRunningRightJumpsAFireAhead()
	{
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		GameObject deer = Make("Player", null, typeof(CharacterController));
		deer.tag = "Player";
		deer.transform.position = new Vector3(13, 1.5f, 0.5f);
		// A fire trigger at x 9 lies between the fawn at x 0 and the deer at x 13.
		EnemyTests.Trigger("forestfireSingle(Clone)", null, Vector3.one).transform.position = new Vector3(9, 1, 0.5f);
		GameObject fawn = Make("Fawn", null, typeof(CharacterController), typeof(babyDeer));
		fawn.tag = "Friendly";
		fawn.transform.position = new Vector3(0, 1.5f, 0.5f);
		fawn.GetComponent<babyDeer>().runSpeed = 12;
		Run(1.1f);
		// Running at speed 12, after 1.1 s the fawn is expected to be above y 3, in the air over
		// the fire.
		Assert.True(fawn.transform.position.y > 3);
	}
}
