/*
 * Swaps a renderer's main texture through an array of frames at frameRate frames per second,
 * either once or on a loop with an optional pause between cycles. Update advances a float counter,
 * and the resetLoop coroutine resumes animation after the pause.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class animateObject : MonoBehaviour
{
	public animateObject()
	{
		frameRate = 8f;
		canAnimate = true;
	}

	public float frameRate;
	public bool loop;
	public float delayLoop;
	public Texture[] textures;
	private float counter;
	private int frame;
	private bool canAnimate;
	public void Start()
	{
		if ((loop))
		{
			// Looping objects start on a random frame from 0 to Length-2, because the int
			// Random.Range excludes its upper bound.
			frame = Random.Range(0, (textures.Length - 1));
		}
	}

	public void Update()
	{
		if ((canAnimate))
		{
			counter += (Time.deltaTime * frameRate);
			// A frame shows once the counter passes its number; at 8 fps a frame changes every 0.125
			// seconds.
			if ((counter > frame))
			{
				renderer.material.mainTexture = textures[frame];
				frame++;
			}
			if (((loop) && (counter >= (textures.Length - 1))))
			{
				counter = 0;
				frame = 0;
				if ((delayLoop > 0))
				{
					// Update stays idle until resetLoop has waited delayLoop seconds.
					canAnimate = false;
					StartCoroutine(resetLoop());
				}
			}
			if (((!loop) && (counter >= (textures.Length - 1))))
			{
				enabled = false;
			}
		}
	}

	public IEnumerator resetLoop()
	{
		yield return new WaitForSeconds(delayLoop);
		canAnimate = true;
	}
}
