/*
 * Plays a flipbook by swapping the material's main texture according to horizontal speed. Walk
 * frames advance in proportion to speed, and idle frames play at `frameRate` while stopped,
 * followed by a random 1.5–4 s pause from `resetIdle`. While `canWalk` is false, only the idle
 * cycle runs; `finished` turns walking back on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class deerAnimator : MonoBehaviour
{
	
	public bool canWalk = true;
	public float frameRate = 8f;
	public Texture[] idleTextures;
	public Texture[] walkTextures;
	
	private CharacterController controller;
	private float counter;
	private int i;
	private bool canIdle = true;
	
	public void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	public void Update () {
		
		float speed = controller.velocity.x;
		if (speed < 0) speed *= -1;
		
		
		if (canWalk) {
		// For example, speed 4 with `frameRate` 8 advances the walk counter 16 frames per second.
		counter += Time.deltaTime * speed * (frameRate/2);
		if (speed == 0 && canIdle) {
			counter += Time.deltaTime * frameRate;
			// `i` is the next frame to show and is shared by the idle and walk cycles. A frame is
			// shown once the counter passes its index, and after the last one `counter` and `i`
			// reset and idle waits for `resetIdle`.
			if (counter < idleTextures.Length - 1 && counter > i) {
				renderer.material.mainTexture = idleTextures[i];
				i++;
			}
			if (counter > idleTextures.Length - 1) {
				counter = 0;
				i = 0;
				canIdle = false;
				StartCoroutine(resetIdle());
			}
		}
		if (speed > 0.1f) {	
		if (counter < walkTextures.Length && counter > i && renderer.material.mainTexture != walkTextures[i]) {
				renderer.material.mainTexture = walkTextures[i];
				i++;
			}
			if (counter > walkTextures.Length) {
				counter = 0;
				i = 0;
			}
		}
		
		} else {
			if (canIdle) {
			counter += Time.deltaTime * frameRate;
			if (counter < idleTextures.Length - 1 && counter > i) {
				renderer.material.mainTexture = idleTextures[i];
				i++;
			}
			if (counter > idleTextures.Length - 1) {
				counter = 0;
				i = 0;
				canIdle = false;
				StartCoroutine(resetIdle());
			}
			}
		}
	
	}
	
	public void finished () {
		canWalk = true;
	}
	
	public IEnumerator resetIdle () {
		var idleTime = Random.Range(1.5f, 4f);
		yield return new WaitForSeconds (idleTime);
		canIdle = true;
	}
	

}
