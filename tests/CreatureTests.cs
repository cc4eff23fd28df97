/*
 * Scenario tests for single creatures, each building a small scene with the helpers in EnemyTests,
 * advancing simulated time with Run and then checking positions, flags or whether an object still
 * exists. Objects take clone-style names such as "Spider(Clone)". Several tests keep the creature
 * inactive while the deer's controls wake, so timed checks start from a deer that can already
 * move. The tests share no state: each sets up its own floor, targets and triggers.
 */
using UnityEngine;
using Xunit;

public class CreatureTests : Scene
{
	[Fact]
	public void SpiderWebHoldsTheDeerUntilItBreaksFree()
	{
		GameObject deer = EnemyTests.Deer();
		GameObject spider = Make("Spider(Clone)", null, typeof(CharacterController), typeof(AudioSource), typeof(MeshRenderer), typeof(spiderBehavior), typeof(spiderAnimator));
		spider.tag = "Enemy";
		spider.transform.position = new Vector3(5, 1.5f, 0.5f);
		spider.transform.localScale = new Vector3(2, 1, 1);
		spider.GetComponent<spiderAnimator>().textures = EnemyTests.Frames(46);
		EnemyTests.Trigger("aggroCollider", spider.transform, new Vector3(6, 4, 4)).AddComponent<aggroTarget>().player = true;
		spiderBehavior s = spider.GetComponent<spiderBehavior>();
		s.straightShot = true;
		GameObject web = Make("web", null, typeof(Rigidbody), typeof(spiderSpit));
		web.rigidbody.useGravity = false;
		web.AddComponent<BoxCollider>().isTrigger = true;
		// The web becomes a prefab that the spider spits copies of; the check below expects a copy
		// to end up parented under Player.
		s.spiderSpit = Engine.Prefab(web);
		// Inactive for 4.3 s, past the 4.25 s the deer's controls take to wake, so the spit and
		// the struggle are timed against a deer that can respond.
		spider.SetActive(false);
		Run(4.3f);
		spider.SetActive(true);

		Run(1.5f);
		Assert.NotNull(GameObject.Find("Player/web(Clone)"));
		// While the deer is webbed and holding left, it stays at x 0 for the first second; 1.4 s
		// later the web is gone and the deer is past x -1.
		Input.SetButton("key1left", true);
		Run(1);
		Assert.Equal(0, deer.transform.position.x, 3);

		Run(1.4f);
		Assert.Null(GameObject.Find("Player/web(Clone)"));
		Assert.True(deer.transform.position.x < -1);
	}

	[Fact]
	public void TamedOwlStuckUnderALedgeGivesUpGoingHome()
	{
		GameObject deer = EnemyTests.Deer();
		deer.transform.position = new Vector3(6, 1.5f, 0.5f);
		GameObject ledge = Make("Ledge", null, typeof(BoxCollider));
		// The ledge spans x -43 to 3 and y 4.5 to 5.5, below the owl's start at (0, 8).
		ledge.transform.position = new Vector3(-20, 5, 0.5f);
		ledge.transform.localScale = new Vector3(46, 1, 4);
		GameObject owl = Make("Owl(Clone)", null, typeof(CharacterController), typeof(MeshRenderer), typeof(owlBehavior), typeof(enemyHealth));
		owl.tag = "Enemy";
		owl.transform.position = new Vector3(0, 8, 0.5f);
		Run(6);
		Assert.True(owl.GetComponent<enemyHealth>().canHurt);
		// Taming arrives as a broadcast message; within 9 s the owl's health is expected to stop
		// taking hurt.
		owl.BroadcastMessage("birdTame");
		Run(9);
		Assert.False(owl.GetComponent<enemyHealth>().canHurt);
	}

	[Fact]
	public void PiranhaChasesAgainAfterABite()
	{
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		// The trigger spans y 0.5 to 10.5, so the fish starting at y 3 is inside the water.
		EnemyTests.Trigger("underwater", null, new Vector3(400, 10, 10)).transform.position = new Vector3(0, 5.5f, 0.5f);
		GameObject deer = Make("Player", null, typeof(CharacterController));
		deer.tag = "Player";
		GameObject fish = Make("Piranha(Clone)", null, typeof(CharacterController), typeof(piranhaBehavior));
		fish.transform.position = new Vector3(0, 3, 0.5f);
		EnemyTests.Trigger("aggroCollider", fish.transform, new Vector3(12, 12, 4)).AddComponent<aggroTarget>().player = true;
		// The bite trigger sits 0.5 along x from the fish's centre.
		EnemyTests.Trigger("bite", fish.transform, Vector3.one, 0.5f).AddComponent<attackScript>().bloodAnimation = Engine.Prefab(new GameObject("blood"));

		// The deer keeps 3 ahead until the bite, then flees further right.
		for (int i = 0; i < 96; i++)
		{
			deer.transform.position = fish.transform.position + new Vector3(3, 0, 0);
			Run(1 / 60f);
		}
		// The 96 steps of 1/60 s above give 1.6 s of chase. The fish then gets 1.5 s to settle
		// after the deer jumps 20 ahead, and must gain more than 3 in the next second.
		deer.transform.position += new Vector3(20, 0, 0);
		Run(1.5f);
		float x = fish.transform.position.x;
		Run(1);
		Assert.True(fish.transform.position.x > x + 3);
	}

	[Fact]
	public void CeilingSpiderClingsToTheCeiling()
	{
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		GameObject ceiling = Make("Ceiling", null, typeof(BoxCollider));
		// The ceiling spans y 6 to 7, just above the spider's start at y 5.
		ceiling.transform.position = new Vector3(0, 6.5f, 0.5f);
		ceiling.transform.localScale = new Vector3(400, 1, 10);
		GameObject spider = Make("Spider(Clone)", null, typeof(CharacterController), typeof(spiderBehavior));
		spider.transform.position = new Vector3(0, 5, 0.5f);
		spider.transform.localScale = new Vector3(2, 1, 1);
		spider.GetComponent<spiderBehavior>().onCeiling = true;
		Run(1);
		// Clinging flips the spider upside down with a y scale of -1 and holds its height at 5.
		Assert.Equal(-1, spider.transform.localScale.y);
		Assert.Equal(5, spider.transform.position.y, 3);
	}

	[Fact]
	public void TameCardinalLeavesAfterItsTimeAndIgnoresEnemies()
	{
		Make("Floor", null, typeof(BoxCollider)).transform.localScale = new Vector3(400, 1, 10);
		Make("Player", null, typeof(CharacterController)).transform.position = new Vector3(0, 1.5f, 0.5f);
		GameObject bird = Make("Cardinal(Clone)", null, typeof(CharacterController), typeof(AudioSource), typeof(cardinalBehavior));
		bird.transform.position = new Vector3(2, 1.5f, 0);
		cardinalBehavior c = bird.GetComponent<cardinalBehavior>();
		c.canAttack = c.tameBirds = true;
		// The aggro trigger is flagged for wolves rather than the player, so the wolf added later
		// is what the tame bird could react to.
		EnemyTests.Trigger("aggroCollider", bird.transform, new Vector3(16, 8, 4)).AddComponent<aggroTarget>().wolf = true;
		// 300.1 s pass before any wolf exists; the wolf then appears at x 6, and within 11 s the
		// bird must be destroyed rather than fighting it.
		Run(300.1f);
		EnemyTests.Wolf(6);
		Run(11);
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(bird == null);
	}
}
