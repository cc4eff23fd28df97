/*
 * Animates an owl by swapping textures from its CharacterController velocity, and destroys the owl
 * when a ray cast along its down direction hits nothing. Each moving state loops two frames off
 * one shared counter: the first once counter is above 0, the second above 1, with a reset above 2,
 * so at frameRate 8 a loop takes 0.25 s. Later checks override earlier ones in the same frame.
 */
using System;
using UnityEngine;

[Serializable]
public class owlAnimator : MonoBehaviour
{
	public float frameRate = 8f;

	public Texture[] textures;

	private CharacterController controller;

	private float counter;

	private RaycastHit hit;

	public virtual void Start()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public virtual void Update()
	{
		if (Physics.Raycast(transform.position, -transform.up, out hit))
		{
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		counter += Time.deltaTime * frameRate;
		// Hovering, slow sideways but moving vertically, uses frames 1 and 2.
		if (!(controller.velocity.x <= -1) && !(controller.velocity.x >= 1) && controller.velocity.y != 0)
		{
			if (!(counter <= 0) && renderer.material.mainTexture != textures[1])
			{
				renderer.material.mainTexture = textures[1];
			}
			if (!(counter <= 1f) && renderer.material.mainTexture != textures[2])
			{
				renderer.material.mainTexture = textures[2];
			}
			if (!(counter <= 2))
			{
				counter = 0;
			}
		}
		// Moving right, with x above 1 and not falling faster than 1, uses frames 3 and 4; the
		// next block mirrors it leftward with 5 and 6.
		if (!(controller.velocity.x <= 1) && !(controller.velocity.y <= -1))
		{
			if (!(counter <= 0) && renderer.material.mainTexture != textures[3])
			{
				renderer.material.mainTexture = textures[3];
			}
			if (!(counter <= 1f) && renderer.material.mainTexture != textures[4])
			{
				renderer.material.mainTexture = textures[4];
			}
			if (!(counter <= 2))
			{
				counter = 0;
			}
		}
		if (!(controller.velocity.x >= -1) && !(controller.velocity.y <= -1))
		{
			if (!(counter <= 0) && renderer.material.mainTexture != textures[5])
			{
				renderer.material.mainTexture = textures[5];
			}
			if (!(counter <= 1f) && renderer.material.mainTexture != textures[6])
			{
				renderer.material.mainTexture = textures[6];
			}
			if (!(counter <= 2))
			{
				counter = 0;
			}
		}
		// Falling faster than 1 holds one frame per side, 5 for left and 4 for right.
		if (!(controller.velocity.x >= 0) && !(controller.velocity.y >= -1) && renderer.material.mainTexture != textures[5])
		{
			renderer.material.mainTexture = textures[5];
		}
		if (!(controller.velocity.x <= 0) && !(controller.velocity.y >= -1) && renderer.material.mainTexture != textures[4])
		{
			renderer.material.mainTexture = textures[4];
		}
		// Only an exactly zero velocity shows the rest frame 0.
		if (controller.velocity == new Vector3(0f, 0f, 0f) && renderer.material.mainTexture != textures[0])
		{
			renderer.material.mainTexture = textures[0];
		}
	}

	public virtual void Main()
	{
	}
}
