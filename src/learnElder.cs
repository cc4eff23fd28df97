using UnityEngine;

//this is the script for the glowing, animating part of the old deer

public class learnElder : MonoBehaviour {
	//which quest this deer is for
	public bool firstElder;
	public bool secondElder;
	public bool thirdElder;
	public bool fourthElder;
	public int questId;
	public int questStage;
	public Texture[] textures;
	public GameObject lightRay;
	public GUIText learnText;
	public GUITexture learnGUI;
	public AudioClip heartSound;
	private bool isActivated;
	private bool isFinished;
	private float counter;
	private GameObject target;
	private int saveNum;
	
	public virtual void  Start (){
		saveNum = PlayerPrefs.GetInt("saveNum");
		decrease();
	}
	
	/// <summary>
	/// Glowing elder part; same growth as the flower but three times faster, so six bands take two
	/// seconds held.
	/// </summary>
	public virtual void  Update (){
		if(isFinished == false) {
			//pull the elder deer forwards
			transform.position = new Vector3(transform.position.x, transform.position.y, -.5f);
			
			//sizes the elder and makes it face the right way
			if (transform.parent.localScale.x >= 0) {
				// Quarter scale keeps this part sized to the elder; sign follows the parent's
				// facing.
				transform.localScale = new Vector3(.25f, transform.localScale.y, transform.localScale.z);
			} else {
				transform.localScale = new Vector3(-.25f, transform.localScale.y, transform.localScale.z);
			}
			
			if(isActivated) {
				// Counter rises at 3 per second while active but falls at 1, and decrease() zeroes
				// it outright.
				counter += Time.deltaTime * 3;
			} else {
				counter -= Time.deltaTime;
				if(counter < 0) counter = 0;
			}
			
			//when the elder glows, it goes through the animation frame textures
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
			if(counter > 5 && counter < 6) {
				if(renderer.material.mainTexture != textures[5]) renderer.material.mainTexture = textures[5];
			}
			//at the end of the animation, the light ray shoots out from the elder
			//and learnedSkill() stores the quest progress and grants the skill
			if(counter > 6) {
				Instantiate(lightRay, transform.position, Quaternion.Euler(90,0,0));
				learnedSkill();
				
				particleSystem.Stop();
				renderer.enabled = false;
				isFinished = true;
			}
		}
	}
	
	public virtual void  increase (){
		if(isFinished == false) {
			isActivated = true;
			particleSystem.Play();
			renderer.enabled = true;
			audio.PlayOneShot(heartSound);
		}
	}
	
	public virtual void  decrease (){
		if(isFinished == false) {
			isActivated = false;
			particleSystem.Stop();
			renderer.enabled = false;
			counter = 0;
		}
	}
	
	public virtual void  playerTarget ( GameObject tg  ){
		target = tg;
	}
	
	//a lot of ifs to check whether theres another skill for this elder to make
	//and what the player doesn't and does have
	public virtual void  doLearn (){
		// Each flag is checked against its own saved power; a power already owned blocks learning.
		bool learn = true;
		if(firstElder == true && PlayerPrefs.GetInt("jumpPower" + saveNum) == 1) learn = false;
		if(secondElder == true && PlayerPrefs.GetInt("dashPower" + saveNum) == 1) learn = false;
		if(thirdElder == true && PlayerPrefs.GetInt("razorPower" + saveNum) == 1) learn = false;
		if(fourthElder == true && PlayerPrefs.GetInt("antlerPower" + saveNum) == 1) learn = false;
		
		// Same finish as the animation end, so teaching through dialogue skips the glow.
		if(learn == true) {
			Instantiate(lightRay, transform.position, Quaternion.Euler(90,0,0));
			learnedSkill();
			
			particleSystem.Stop();
			renderer.enabled = false;
			isFinished = true;
		}
	}
	
	//this makes ring gui things pop up, sets the quest stage, and
	//tells the GUI to unlock things
	public virtual void  learnedSkill (){
		// Quest progress is written before the skill, overwriting any earlier quest in this slot.
		PlayerPrefs.SetInt("questNum" + saveNum, questId);
		PlayerPrefs.SetInt("questStage" + saveNum, questStage);
		bool foundQuest = false;
		
		//this tells the script that gave me the skill that it needs to show the
		//completed dialogue (rather than the in-progress dialogue)
		SendMessageUpwards("finished", SendMessageOptions.DontRequireReceiver);
		
		GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
		// Screen pixels are divided by screen size to get the 0 to 1 coordinates GUITexture uses;
		// e.g. x 480 of 960 gives 0.5.
		Vector3 guiSpot = cam.camera.WorldToScreenPoint(transform.position);
		guiSpot.x = guiSpot.x / Screen.width;
		guiSpot.y = guiSpot.y / Screen.height;
		guiSpot.z = 0;
		
		//creates a ring gui thing
		Instantiate(learnGUI, guiSpot, Quaternion.Euler(0, 0, 0));
		GUIText learnedText = (Instantiate(learnText, new Vector3(0.5f, 0.15f, 0), Quaternion.Euler(0, 0, 0)) as GUIText);
		// foundQuest makes only the first set flag count, checked in order first to fourth.
		if(firstElder == true && foundQuest == false) {
			learnedText.text = "Learned Double Jump";
			PlayerPrefs.SetInt("jumpPower" + saveNum, 1);
			foundQuest = true;
		}
		
		if(secondElder == true && foundQuest == false) {
			learnedText.text = "Learned Dash";
			PlayerPrefs.SetInt("dashPower" + saveNum, 1);
			foundQuest = true;
		}
		
		if(thirdElder == true && foundQuest == false) {
			learnedText.text = "Learned Razor Hoof";
			PlayerPrefs.SetInt("razorPower" + saveNum, 1);
			foundQuest = true;
		}
		
		if(fourthElder == true && foundQuest == false) {
			learnedText.text = "Learned Piercing Antler";
			PlayerPrefs.SetInt("antlerPower" + saveNum, 1);
			foundQuest = true;
		}
		
		//these lines tell the player and gui scripts that they have a new
		//ability to use or at least need to unlock stuff
		target.SendMessage("addPower", SendMessageOptions.DontRequireReceiver);
		GameObject guiObj = GameObject.Find("GUI");
		guiObj.BroadcastMessage("updateSkills", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void  alreadyUsed (){
		SendMessageUpwards("finished", SendMessageOptions.DontRequireReceiver);
	}
}
