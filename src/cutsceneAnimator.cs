/*
 * Plays a texture-frame animation either once after a delay or continuously on a loop. A one-shot
 * animation broadcasts turnOffLoop when it starts and turnOnLoop when it ends, so looping
 * animators on this object and its children pause while it plays.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cutsceneAnimator : MonoBehaviour
{
	public cutsceneAnimator()
	{
		frameRate = 8f;
		canLoop = true;
	}

	public string animationName;
	public float delay;
	public Texture[] frames;
	public float frameRate;
	public bool loop;
	private bool canLoop;
	private bool canAnimate;
	private float counter;
	private int i;
	public IEnumerator Start()
	{
		if (!(loop))
		{
			yield return new WaitForSeconds(delay);
			BroadcastMessage("turnOffLoop");
			canAnimate = true;
		}
		print(animationName + " started");
	}

	public void Update()
	{
		if ((canAnimate || (loop && canLoop)))
		{
			counter += (Time.deltaTime * frameRate);
			// The upper bound keeps i inside frames; at 8 fps a 4-frame clip ends after half a
			// second.
			if (((counter > i) && (counter < frames.Length)))
			{
				renderer.material.mainTexture = frames[i];
				i++;
			}
			if ((counter >= frames.Length))
			{
				if ((!loop))
				{
					BroadcastMessage("turnOnLoop");
					enabled = false;
				}
				else
				{
					i = 0;
					counter = 0;
				}
			}
		}
	}

	public void turnOffLoop()
	{
		if ((loop))
		{
			canLoop = false;
		}
	}

	public void turnOnLoop()
	{
		if ((loop))
		{
			canLoop = true;
		}
	}
}
