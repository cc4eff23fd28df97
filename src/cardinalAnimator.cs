/*
 * Animates a bird's material by its controller's velocity. Textures cycle while it is not falling
 * faster than 2, glideNum is held while it falls faster, and perch shows when it is fully still.
 * textures must hold more than glideNum entries.
 */
using UnityEngine;

[System.Serializable]
public class cardinalAnimator : MonoBehaviour
{
	public float frameRate = 8;
	public Texture[] textures;
	public int glideNum = 4;
	public Texture perch;
	
	
	private float counter;
	private CharacterController controller;
	private int i;
	
	void Start ()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	void Update ()
	{
		if (controller.velocity.y >= -2)
		{
			counter += (Time.deltaTime * frameRate);
			
			// Frame i shows once counter passes i, so at frameRate 8 a new frame appears about
			// every 1/8 s. Both values reset after the last texture.
			if (counter > i)
			{
				renderer.material.mainTexture = textures[i];
				i ++;
				if (i >= textures.Length)
				{
					i = 0;
					counter = 0;
				}
			}
		}
		if (controller.velocity.y < -2)
		{
			if (renderer.material.mainTexture != textures[glideNum]) renderer.material.mainTexture = textures[glideNum];
		}
		
		if (controller.velocity.x == 0)
		{
			if (controller.velocity.y == 0 && controller.renderer.material.mainTexture != perch) controller.renderer.material.mainTexture = perch;
		}
	}
}
