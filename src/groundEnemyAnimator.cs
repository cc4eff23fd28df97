/*
 * Picks the enemy material's texture each frame: a frozen texture while frozen, otherwise attack
 * frames, a one-shot idle, grounded idle, walk or run frames chosen by horizontal speed, or the
 * rising or falling half of jumpTextures in the air. counter gathers fractional frames at a
 * rate-scaled pace and i is the next frame, so each texture is set once when counter passes its
 * index and both reset past the array length. groundAttack, doIdle and gotFrozen only set flags
 * and reset these counters for Update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public	class groundEnemyAnimator : MonoBehaviour
{
	public float frameRate = 12;
	
	public float walkFrameRate = 12;
	public float idleFrameRate = 8;
	public bool idleIsConstant;

	public Texture[] walkTextures;
	public Texture[] runTextures;
	public Texture[] jumpTextures;
	public Texture[] attackTextures;
	public Texture[] idleTextures;
	
	public Texture frozenTexture;
	public GameObject frozenParticle;
	
	private CharacterController controller;
	
	private float counter;
	private int i;

	private bool groundAtk;
	private bool idleMove;
	
	private float frozenCounter;
	private bool isFrozen;
	
	private float jumpCounter;
	private float fallCounter;
	
	public	void	Start()
	{
		controller = (CharacterController)GetComponent("CharacterController");
	}

	public	void	Update()
	{
		if(!isFrozen)
		{
			
			// Only horizontal speed matters; its sign is dropped so both directions pick the same
			// frames.
			float spd = controller.velocity.x;
			if(spd < 0)
				spd *= -1;
		
			if(controller.isGrounded)
			{
				jumpCounter = 0;
				fallCounter = 0;
			
				if(!groundAtk)
				if(!idleMove)
				{
					if(spd == 0)
					{
						if(!idleIsConstant)
							renderer.material.mainTexture = idleTextures[0];
					
						if(idleIsConstant)
						{
							counter += Time.deltaTime * idleFrameRate;
						
							if(!(counter >= idleTextures.Length))
							if(!(counter <= i))
							{
								renderer.material.mainTexture = idleTextures[i];
								i++;
							}
						
							if(!(counter <= idleTextures.Length))
							{
								counter = 0;
								i = 0;
							}
						}
					}
					// Walk pace scales with speed: at spd 4 and walkFrameRate 12 the counter gains
					// 12*(4/8+0.5) = 12 frames a second. Speeds up to 0.5 and exactly 6 match no
					// branch and leave the texture as it is.
					if(spd > 0.5f && spd < 6)
					{
						counter += Time.deltaTime * walkFrameRate * (spd/8 + 0.5f);
						
						if(!(counter >= walkTextures.Length))
						if(!(counter <= i))
						{
							renderer.material.mainTexture = walkTextures[i];
							i++;
						}
						
						if(!(counter <= walkTextures.Length))
						{
							counter = 0;
							i = 0;
						}
					}
					if(spd > 6)
					{
						// At spd 8 and frameRate 12 this is 8*1.5 = 12 frames a second, rising
						// further with speed.
						counter += Time.deltaTime * spd * (frameRate/8);
						
						if(!(counter >= runTextures.Length))
						if(!(counter <= i))
						if(renderer.material.mainTexture != runTextures[i])
						{
							renderer.material.mainTexture = runTextures[i];
							i++;
						}
						
						if(!(counter <= runTextures.Length))
						{
							counter = 0;
							i = 0;
						}
					}
				}
			}
			
			if(!controller.isGrounded)
			{
				int jumpFrame;
			
				if(!groundAtk)
				if(!idleMove)
				{	
					if(controller.velocity.y > 2)
					{
						jumpCounter += Time.deltaTime * 12;
						
						// Rising plays the first half of jumpTextures at 12 frames a second, then
						// holds its last frame; falling uses the second half. With 5 textures the
						// half is 2 by integer division, so rising shows 0–1 and falling 2–3.
						if(!(jumpCounter >= jumpTextures.Length/2))
						{
							jumpFrame = Mathf.FloorToInt(jumpCounter);
							renderer.material.mainTexture = jumpTextures[jumpFrame];
						}
					}
					
					if(controller.velocity.y < -2)
					{
						fallCounter += Time.deltaTime * 12;
						
						if(!(fallCounter >= jumpTextures.Length/2))
						{
							jumpFrame = Mathf.FloorToInt(fallCounter);
							renderer.material.mainTexture = jumpTextures[jumpFrame + jumpTextures.Length/2];
						}
					}
				}
			}
			
			// The attack never wraps: it stays on its last frame until the groundAttack coroutine
			// clears groundAtk. An empty attack array ends the attack at once.
			if(groundAtk)
			if(attackTextures.Length != 0)
			{
				counter += Time.deltaTime * frameRate;
			
				if(!(counter >= attackTextures.Length))
				if(!(counter <= i))
				if(renderer.material.mainTexture != attackTextures[i])
				{
					renderer.material.mainTexture = attackTextures[i];
					i++;
				}
			}
			else
				groundAtk = false;
			
			if(idleMove)
			{
				counter += Time.deltaTime * idleFrameRate;
			
				if(!(counter >= idleTextures.Length))
				if(!(counter <= i))
				{
					renderer.material.mainTexture = idleTextures[i];
					i++;
				}
			
				if(!(counter <= idleTextures.Length))
				{
					counter = 0;
					i = 0;
					// The non-constant idle plays once; clearing idleMove hands control back to
					// the grounded branches.
					idleMove = false;
				}
			}
		}
		else
		{
			frozenCounter -= Time.deltaTime;
		
			if(renderer.material.mainTexture != frozenTexture)
				renderer.material.mainTexture = frozenTexture;
			
			if(frozenCounter < 0)
			{
				isFrozen = false;
				Instantiate(frozenParticle, transform.position, Quaternion.Euler(0,0,0));
			}
		}
	}
	
	public	IEnumerator groundAttack()
	{
		groundAtk = true;
		idleMove = false;
		counter = 0;
		i = 0;
	
		// Holds the attack for one pass of its frames, e.g. 6 textures at frameRate 12 wait 0.5 s.
		yield return new WaitForSeconds(attackTextures.Length/frameRate);

		groundAtk = false;
		counter = 0;
		i = 0;
	}
	
	public	void doIdle()
	{
		// A constant idle already loops while standing, so the one-shot idle only starts
		// otherwise.
		if(idleIsConstant == false)
		{
			idleMove = true;
			groundAtk = false;
			counter = 0;
			i = 0;
		}
	}
	
	public	void gotFrozen(float amount)
	{
		isFrozen = true;
		frozenCounter = amount;
	}
	
}
