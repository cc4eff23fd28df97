/*
 * Swaps the renderer's texture through run or idle frames based on the CharacterController's
 * horizontal speed, and shows a single held texture from holdingFlower until lostFlower.
 */
using UnityEngine;

public class fancyAnimator : MonoBehaviour {
	
	// run animation
	public Texture[] runTextures;
	
	// idle animation
	public Texture[] idleTextures;
	
	public Texture holdTexture;
	
	private CharacterController controller;
	
	private float counter = 0.0f;
	private float xVel;
	private int i = 0;
	private float frameRate = 12.0f;
	private bool isHoldingFlower;
	
	public void Start () {
		controller = GetComponent<CharacterController>();
	}
	
	public void Update () {
	
	if (!isHoldingFlower){
		xVel = controller.velocity.x;
		if (xVel < 0)
			xVel *= -1;
		
		if (xVel > 0.5f && controller.isGrounded){
			// counter advances 12 frames a second while running and 6 while idle; frame i shows
			// once counter passes i, and both reset after the last frame. Example: 4 run frames
			// loop every third of a second.
			counter += Time.deltaTime*frameRate;
			if (counter < runTextures.Length && counter > i){
				renderer.material.mainTexture = runTextures[i];
				i++;
			}
			if (counter > runTextures.Length){
				counter = 0;
				i = 0;
			}
		}
		
		// Speeds above 0 but at most 0.5 change nothing, so the last frame stays; run and idle
		// share i and counter.
		if (xVel == 0 && controller.isGrounded){
			counter += Time.deltaTime*frameRate/2;
			if (counter < idleTextures.Length && counter > i){
				renderer.material.mainTexture = idleTextures[i];
				i++;
			}
			if (counter > idleTextures.Length){
				counter = 0;
				i = 0;
			}
		}
		
		// In the air the first run frame is shown.
		if (!controller.isGrounded)
			renderer.material.mainTexture = runTextures[0];
	}
	else{
		if (renderer.material.mainTexture != holdTexture)
			renderer.material.mainTexture = holdTexture;
	}
	}
	
	public void holdingFlower(){
		isHoldingFlower = true;
	}
	
	public void lostFlower(){
		isHoldingFlower = false;
	}
}
