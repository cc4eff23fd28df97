using UnityEngine;
using System.Collections;

/// <summary>
/// Picks the fawn's frames on the renderer from its controller's velocity and from what babyDeer
/// broadcasts: sitDown / standUp, eatAnimation, doIdle, and grow with the stage it has reached.
/// Each growth stage has its own frames, from stages[0] (newborn) up.
/// </summary>
[System.Serializable]
public class babyDeerAnimator : MonoBehaviour
{
	[System.Serializable]
	public class fawnStage {
		public Texture[] idleTextures;
		public Texture[] walkTextures;
		public Texture[] sitTextures;
		public Texture eatTexture;
	}
	
	public float frameRate = 8f;
	public fawnStage[] stages;
	
	private CharacterController controller;
	private fawnStage cur;
	private float counter;
	private int i;
	private bool isSitting;
	private bool isStanding;
	private bool isEating;
	private bool idleMove;
	
	public void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		cur = stages[0];
		renderer.material.mainTexture = cur.idleTextures[0];
	}
	
	public void Update () {
		
		float speed = controller.velocity.x;
		if (speed < 0) speed *= -1;
		
		if (isSitting || isStanding) {
			// Sitting plays the sit frames once and holds the last; standing up plays them
			// backwards, then walking and idling resume.
			counter += Time.deltaTime * frameRate;
			if (counter > i && i < cur.sitTextures.Length) {
				renderer.material.mainTexture = cur.sitTextures[isSitting ? i : cur.sitTextures.Length - 1 - i];
				i++;
			}
			if (isStanding && counter > cur.sitTextures.Length) {
				isStanding = false;
				counter = 0;
				i = 0;
			}
		} else if (!isEating) {
			if (speed > 0.1f) {
				idleMove = false;
				// At speed 4 with frameRate 8, the walk plays 8 frames per second.
				counter += Time.deltaTime * speed * (frameRate/4);
				if (counter < cur.walkTextures.Length && counter > i) {
					renderer.material.mainTexture = cur.walkTextures[i];
					i++;
				}
				if (counter > cur.walkTextures.Length) {
					counter = 0;
					i = 0;
				}
			} else if (idleMove) {
				// A doIdle plays the idle frames once, then the first idle frame holds.
				counter += Time.deltaTime * frameRate;
				if (counter < cur.idleTextures.Length && counter > i) {
					renderer.material.mainTexture = cur.idleTextures[i];
					i++;
				}
				if (counter > cur.idleTextures.Length) {
					idleMove = false;
					counter = 0;
					i = 0;
				}
			} else if (renderer.material.mainTexture != cur.idleTextures[0]) {
				renderer.material.mainTexture = cur.idleTextures[0];
				counter = 0;
				i = 0;
			}
		}
	}
	
	public void sitDown () {
		isSitting = true;
		isStanding = false;
		idleMove = false;
		counter = 0;
		i = 0;
	}
	
	public void standUp () {
		isSitting = false;
		isStanding = true;
		counter = 0;
		i = 0;
	}
	
	public void doIdle () {
		if (!isSitting) {
			idleMove = true;
			counter = 0;
			i = 0;
		}
	}
	
	/// <summary>
	/// babyDeer stops for 0.2 s to eat, and the eat frame holds for as long.
	/// </summary>
	public IEnumerator eatAnimation () {
		if (!isSitting) {
			isEating = true;
			renderer.material.mainTexture = cur.eatTexture;
			yield return new WaitForSeconds(0.2f);
			isEating = false;
		}
	}
	
	/// <summary>
	/// Switches to the frames of the stage reached; a stage past the last set keeps the last one.
	/// </summary>
	public void grow (int stage) {
		cur = stages[Mathf.Min(stage, stages.Length - 1)];
		counter = 0;
		i = 0;
	}
}
