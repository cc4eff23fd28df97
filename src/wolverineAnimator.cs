/*
 * Animates a character by swapping its material's main texture according to its
 * CharacterController motion. On the ground it loops run frames, or idle frames when standing
 * still. doDash shows one dash texture until landing. doStomp plays the first half of jumpTextures
 * while rising and the second half while falling, switches to the stomp texture below -10 vertical
 * speed, and spawns a particle on landing.
 */
using UnityEngine;

[System.Serializable]

public class wolverineAnimator : MonoBehaviour 
{
	public Texture[] idleTextures;
	public Texture[] runTextures;
	public Texture[] jumpTextures;
	public Texture dashTexture;
	public Texture stompTexture;
	public GameObject stompParticle;
	
	private CharacterController controller;
	private bool isDashing;
	private bool isStomping;
	/// <summary>
	/// One frame index is shared by the run and idle loops.
	/// </summary>
	private int i;
	private float counter;
	private float jumpCounter;
	private float fallCounter;

	// Use this for initialization
	public void Start () 
	{	
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		float speed = controller.velocity.x;
		if(speed < 0)
			speed *= -1;
		
		if(!isDashing && !isStomping && controller.isGrounded)
		{
			// counter rises by 1.5 × speed per second, and each time it passes i the next run
			// frame is shown; at speed 4 that is six frames per second.
			counter += Time.deltaTime * 1.5f * speed;
			
			if(counter > i && i < runTextures.Length)
			{
				renderer.material.mainTexture = runTextures[i];
				i++;
			}
			
			if(i >= runTextures.Length)
			{
				counter = 0;
				i = 0;
			}
			
			if(speed == 0)
			{
				// Standing still advances idle frames at a fixed eight per second.
				counter += Time.deltaTime * 8;
			
				if(counter > i && i < idleTextures.Length)
				{
					renderer.material.mainTexture = idleTextures[i];	
					i++;
				}
				
				if(i >= idleTextures.Length)
				{
					counter = 0;
					i = 0;
				}
			}
		}
		
		if(isDashing)
		{
			renderer.material.mainTexture = dashTexture;
			
			if(controller.isGrounded)
				isDashing = false;
		}
		
		if(isStomping)
		{
			if(!controller.isGrounded)
			{
				if(controller.velocity.y > 2)
				{
					jumpCounter += Time.deltaTime * 12;
				
					// Integer division splits the array; with 8 textures, frames 0 to 3 play while
					// rising, at 12 frames per second.
					if(jumpCounter < jumpTextures.Length / 2)
					{
						int jumpFrame = Mathf.FloorToInt(jumpCounter);
						renderer.material.mainTexture = jumpTextures[jumpFrame];
					}
				}
				if(controller.velocity.y < 2)
				{	
					fallCounter += Time.deltaTime * 12;
				
					if(fallCounter < jumpTextures.Length / 2)
					{
						int fallFrame = Mathf.FloorToInt(fallCounter);
						// Falling frames are taken from the second half, offset by Length / 2.
						renderer.material.mainTexture = jumpTextures[fallFrame + jumpTextures.Length / 2];
					}
				}
				if(controller.velocity.y < -10)
				{
					renderer.material.mainTexture = stompTexture;
				}
			}
			else
			{
				isStomping = false;
				
				Instantiate(stompParticle, transform.position - new Vector3(0,1,0), Quaternion.Euler(0,0,0));
			}
		}
		
		// Resetting on the ground makes the next stomp start from its first frame.
		if(controller.isGrounded)
		{
			jumpCounter = 0;
			fallCounter = 0;
		}
	}
	
	public void doDash()
	{
		isDashing = true;
	}
	
	public void doStomp()
	{
		isStomping = true;
	}
}
