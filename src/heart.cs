using UnityEngine;

/// <summary>
/// Flower that grows while held active, then fires a light ray and spawns a fawn once, after which
/// it stays finished for good.
/// </summary>
public class heart : MonoBehaviour {
	public Texture[] textures;
	public GameObject lightRay;
	public GameObject babyDeer;
	public AudioClip heartSound;
	private bool isActivated;
	private bool isFinished;
	private float counter;
	private int blockId;
	private int saveNum;
	
	public virtual void  Start (){
		saveNum = PlayerPrefs.GetInt("saveNum");
		//let the block under the flower know about this flower
		RaycastHit hit;
		// Raycast straight down so the block below can register this flower; the parent of
		// whatever is hit must exist or this throws.
		if (Physics.Raycast(transform.position, -transform.up, out hit)) {
			hit.transform.parent.BroadcastMessage("returnId", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Nothing runs once finished, so the ray and fawn are spawned at most one time.
	/// </summary>
	public virtual void  Update (){
		if(isFinished == false) {
			//move the flower backwards so that it is behind blocks
			transform.position = new Vector3(transform.position.x, transform.position.y, -0.5f);
			
			// Mirrors the parent's facing so the flower flips with the block it sits on.
			if (transform.parent.localScale.x >= 0) {
				transform.localScale = new Vector3(.75f, transform.localScale.y, transform.localScale.z);
			} else {
				transform.localScale = new Vector3(-.75f, transform.localScale.y, transform.localScale.z);
			}
			
			//this section handles the transition between various textures as its activated
			if(isActivated) {
				// Counter is in seconds: five seconds of continuous activation reach the release
				// at counter > 5.
				counter += Time.deltaTime;
			} else {
				counter -= Time.deltaTime;
				// Clamped at zero; decrease() also resets it, so any break in activation restarts
				// the growth from the first texture.
				if(counter < 0) counter = 0;
			}
			
			// Each one-second band shows one texture, so textures must hold at least five entries.
			// Exact whole numbers match no band and keep the previous texture.
			if(counter > 0 && counter < 1) {
				if(renderer.material.mainTexture != textures[0]) renderer.material.mainTexture = textures[0];
			}
			
			if(counter > 1 && counter < 2) {
				if(renderer.material.mainTexture != textures[1]) renderer.material.mainTexture = textures[1];
			}
			if(counter > 2 && counter < 3) {
				if(renderer.material.mainTexture != textures[2]) renderer.material.mainTexture = textures[2];
			}
			if(counter > 3 && counter < 4) {
				if(renderer.material.mainTexture != textures[3]) renderer.material.mainTexture = textures[3];
			}
			if(counter > 4 && counter < 5) {
				if(renderer.material.mainTexture != textures[4]) renderer.material.mainTexture = textures[4];
			}
			//after its been active enough, start the animation that
			//launches the light ray and deer
			if(counter > 5) {
				// Ray is rotated 90 degrees on x so it points along the flower's axis rather than
				// flat.
				Instantiate(lightRay, transform.position, Quaternion.Euler(90,0,0));
				spawnBaby();
				
				particleSystem.Stop();
				renderer.enabled = false;
				isFinished = true;
			}
		}
	}
	
	public virtual void  increase (){
		//let the wheel spawn this flower the same way it does a cube
		//just let the wheel know when its activated and give it some 
		//visual/audio feedback.
		if(isFinished == false) {
			isActivated = true;
			particleSystem.Play();
			renderer.enabled = true;
			audio.PlayOneShot(heartSound);
		}
	}
	
	public virtual void  decrease (){
		//same as above
		if(isFinished == false) {
			isActivated = false;
			particleSystem.Stop();
			renderer.enabled = false;
			counter = 0;
		}
	}
	
	/// <summary>
	/// An id of 0 is treated as no block and is not passed to the fawn.
	/// </summary>
	public virtual void  receiveId ( int theId  ){
		//stores the id of the block to hand on to the baby deer
		blockId = theId;
	}
	
	public virtual void  spawnBaby (){
		//this spawns the baby deer and passes it the block id
		if (babyDeer != null) {
			// Save slot keys are built by appending saveNum, e.g. slot 2 reads "gameMode2".
			int gameMode = PlayerPrefs.GetInt("gameMode" + saveNum);
			
			//in gameMode 1, when you get a baby deer, it forces you to save.
			if(gameMode == 1) {
				// Copies the player's last recorded position into the save slot, so the fawn
				// pickup acts as a checkpoint.
				PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
				PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
				PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
				
				// Assumes objects named "GUI" and "tutorialBox" exist; Find returns null otherwise
				// and the broadcast throws.
				GameObject guiObj = GameObject.Find("GUI");
				guiObj.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
			}
			
			// Spawned half a unit above the parent block's centre, not the flower's own position.
			GameObject newBaby = (GameObject)Instantiate(babyDeer, transform.parent.position + new Vector3(0, .5f, 0), Quaternion.Euler(0, 0 ,0));
			if(blockId != 0) newBaby.BroadcastMessage("receiveId", blockId, SendMessageOptions.DontRequireReceiver);
			
			//this shows a tutorial message when you get your first baby deer
			int firstTime = PlayerPrefs.GetInt("firstBaby" + saveNum);
			// The flag is written after the message so the tutorial shows once per save slot.
			if(firstTime == 0) {
				GameObject tut = GameObject.Find("tutorialBox");
				tut.BroadcastMessage("setTutorial", new Vector2(7, 1), SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetInt("firstBaby" + saveNum, 1);
			}
		}
	}
}
