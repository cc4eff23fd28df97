/*
 * Flip-book animates the renderer texture through walk, attack and dazed sequences. counter
 * advances at frames per second, and i is the next frame to show. doAttack and gotDazed reset both
 * and choose a mode. Dazed overrides attack, and when an attack passes its last frame the cobra
 * goes back to walking.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class cobraAnimator : MonoBehaviour {
	
	public Texture[] walkTextures;
	public Texture[] attackTextures;
	public Texture[] dazedTextures;
	public GameObject headTrigger;
	
	private CharacterController controller;
	private bool isAttacking;
	
	private int i;
	private float counter;
	
	private bool isDazed;
	private float dazedCounter;
	
	private bool didFall;
	private bool doRise;
	
	public void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public void Update () {
		if (!isAttacking && !isDazed) {
			counter = counter + Time.deltaTime*8;
			if (counter > i) {
				if (i < walkTextures.Length) {
					renderer.material.mainTexture = walkTextures[i];
					i++;
				}
			}
		
			if (i >= walkTextures.Length) {
				counter = 0;
				i = 0;
			}
		}
		
		if (isAttacking && !isDazed) {
			counter += Time.deltaTime*12;
			if (counter > i) {
				if (i < attackTextures.Length) {
					// The texture only changes while counter is still inside the sequence, but i
					// keeps advancing, so the attack still ends on time.
					if (counter <= attackTextures.Length) {
						renderer.material.mainTexture = attackTextures[i];
					}
					
					i++;
				}
			}
			
			if (i >= attackTextures.Length) {
				isAttacking = false;
				counter = 0;
				i = 0;
				
				
			}
		}
		
		// The fall shows frames 0 and 1, then the lying-down part loops frames 2 to 8 and resets
		// both counters when counter reaches 7.
		if (isDazed) {
			counter += Time.deltaTime*8;
			if (!didFall) {
				if (counter > i) {
					if (i < 2) {
						renderer.material.mainTexture = dazedTextures[i];
						i++;
					}
				}
			
				if (i >= 2) {
					didFall = true;
					counter = 0;
					i = 0;
				}
			}
			
			if (didFall && !doRise) {
				if (counter > i) {
					if (i < 7) {
						renderer.material.mainTexture = dazedTextures[i+2];
						i++;
					}
				}
			
				if (counter >= 7) {
					i = 0;
					counter = 0;
				}
			}
			
			if (doRise) {
				if (counter > i) {
					if (i < dazedTextures.Length) {
						renderer.material.mainTexture = dazedTextures[i];
						i++;
					}
				}
				
				if (i >= dazedTextures.Length) {
					isDazed = false;
					didFall = false;
					doRise = false;
					counter = 0;
					i = 0;
				}
			}
		}
		
	}
	
	public void doAttack () {
		
		isAttacking = true;
		counter = 0;
		i = 0;
		
	}
	
	public IEnumerator gotDazed () {
		isDazed = true;
		counter = 0;
		i = 0;
		
		yield return new WaitForSeconds(3.5f);
		
		doRise = true;
		// Rising starts at index 8. It plays from frame 8 to the end of dazedTextures, then clears
		// all dazed flags.
		counter = 8;
		i = 8;
		
		
		
	}

}
