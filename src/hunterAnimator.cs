/*
 * Swaps the renderer's main texture to flip through texture arrays, choosing idle, walk, run or
 * attack frames from the CharacterController's horizontal speed and from flags that hunterBehavior
 * sets by broadcasting groundAttack, inAggro and outAggro. A shared counter gathers frame time and
 * i holds the next frame index. A frame is shown once counter passes i, and both reset when
 * counter runs past the array length. While frozen, all of this is skipped and only the frozen
 * texture shows.
 */
using System;
using UnityEngine;

[Serializable]
public class hunterAnimator : MonoBehaviour
{
	public float frameRate = 12f;

	public Texture[] walkTextures;

	public Texture[] runTextures;

	public Texture[] jumpTextures;

	public Texture[] attackTextures;

	public Texture[] idleTextures;

	public Texture frozenTexture;

	public GameObject frozenParticle;

	private CharacterController controller;

	/// <summary>
	/// Fractional frame position shared by every animation; each block that resets it also resets
	/// i, so they always restart together.
	/// </summary>
	private float counter;

	private int i;

	private bool jumpAtk;

	private bool groundAtk;

	private bool groundEnding;

	private bool idleMove;

	private float frozenCounter;

	private bool isFrozen;

	private bool isAggro;

	public virtual void Start()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public virtual void Update()
	{
		if (!isFrozen)
		{
			float velX = controller.velocity.x;
			// Takes the absolute value, so leftward and rightward movement animate alike.
			if (!(velX >= 0))
			{
				velX *= -1;
			}
			if (!jumpAtk && !groundAtk && !(velX <= 0.25f))
			{
				// Walk and run speed scale with movement: at frameRate 12 and a speed of 2 units
				// per second, counter gains 3 per second, so three frames play each second.
				counter += Time.deltaTime * velX * (frameRate / 8f);
			}
			// Idle plays at a fixed half frameRate, 6 frames per second at the default, and is
			// skipped while aggro so the aiming pose below holds.
			if (!(velX >= 0.25f) && !isAggro)
			{
				counter += Time.deltaTime * frameRate / 2f;
				if (!(counter >= idleTextures.Length) && !(counter <= i))
				{
					renderer.material.mainTexture = idleTextures[i];
					i++;
				}
				if (!(counter <= idleTextures.Length))
				{
					counter = 0;
					i = 0;
				}
			}
			if (!(velX >= 0.25f) && isAggro && !groundAtk)
			{
				renderer.material.mainTexture = attackTextures[0];
			}
			// Walk covers grounded speeds above 0.25 and below 4; the run block below takes speeds
			// above 4.
			if (!(velX <= 0.25f) && !(velX >= 4) && controller.isGrounded && !jumpAtk && !groundAtk && !idleMove)
			{
				if (!(counter >= walkTextures.Length) && !(counter <= i) && renderer.material.mainTexture != walkTextures[i])
				{
					renderer.material.mainTexture = walkTextures[i];
					i++;
				}
				if (!(counter <= walkTextures.Length))
				{
					counter = 0;
					i = 0;
				}
			}
			if (!(velX <= 4) && controller.isGrounded && !jumpAtk && !groundAtk && !idleMove)
			{
				if (!(counter >= runTextures.Length) && !(counter <= i) && renderer.material.mainTexture != runTextures[i])
				{
					renderer.material.mainTexture = runTextures[i];
					i++;
				}
				if (!(counter <= runTextures.Length))
				{
					counter = 0;
					i = 0;
				}
			}
			if (groundAtk)
			{
				counter += Time.deltaTime * frameRate;
				if (!(counter >= attackTextures.Length) && !(counter <= i))
				{
					renderer.material.mainTexture = attackTextures[i];
					if (!(counter >= attackTextures.Length))
					{
						i++;
					}
				}
				// groundEnding stops the closing coroutine from starting again on later frames
				// while counter stays past the array end.
				if (!(counter <= attackTextures.Length) && !groundEnding)
				{
					groundEnding = true;
					StartCoroutine(endGroundAttack());
				}
			}
			if (!idleMove)
			{
				return;
			}
			counter += Time.deltaTime * frameRate;
			if (!(counter >= idleTextures.Length) && !(counter <= i) && renderer.material.mainTexture != idleTextures[i])
			{
				renderer.material.mainTexture = idleTextures[i];
				i++;
			}
			// After one pass the flag clears, so the speed-based animations take over again.
			if (!(counter <= idleTextures.Length))
			{
				counter = 0;
				i = 0;
				idleMove = false;
			}
		}
		else
		{
			// frozenCounter holds the seconds left, set by gotFrozen; once it drops below zero the
			// hunter thaws and frozenParticle spawns at its position.
			frozenCounter -= Time.deltaTime;
			if (renderer.material.mainTexture != frozenTexture)
			{
				renderer.material.mainTexture = frozenTexture;
			}
			if (!(frozenCounter >= 0))
			{
				isFrozen = false;
				UnityEngine.Object.Instantiate(frozenParticle, transform.position, Quaternion.Euler(0, 0, 0));
			}
		}
	}

	public virtual void groundAttack()
	{
		groundAtk = true;
		counter = 0;
		i = 0;
	}

	/// <summary>
	/// After 0.3 s, steps back through attack frames 6 to 0 at 0.05 s each, so attackTextures needs
	/// at least seven entries; the ending takes 0.65 s before the flags and counter clear and
	/// normal animation resumes.
	/// </summary>
	public virtual System.Collections.IEnumerator endGroundAttack()
	{
		yield return new WaitForSeconds(0.3f);
		renderer.material.mainTexture = attackTextures[6];
		yield return new WaitForSeconds(0.05f);
		renderer.material.mainTexture = attackTextures[5];
		yield return new WaitForSeconds(0.05f);
		renderer.material.mainTexture = attackTextures[4];
		yield return new WaitForSeconds(0.05f);
		renderer.material.mainTexture = attackTextures[3];
		yield return new WaitForSeconds(0.05f);
		renderer.material.mainTexture = attackTextures[2];
		yield return new WaitForSeconds(0.05f);
		renderer.material.mainTexture = attackTextures[1];
		yield return new WaitForSeconds(0.05f);
		renderer.material.mainTexture = attackTextures[0];
		yield return new WaitForSeconds(0.05f);
		groundAtk = false;
		groundEnding = false;
		counter = 0;
		i = 0;
	}

	public virtual void doIdle()
	{
	}

	public virtual void gotFrozen(float amount)
	{
		isFrozen = true;
		frozenCounter = amount;
	}

	public virtual void inAggro()
	{
		isAggro = true;
	}

	public virtual void outAggro()
	{
		isAggro = false;
	}

	public virtual void Main()
	{
	}
}
