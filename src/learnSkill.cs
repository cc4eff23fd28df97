/*
 * A glowing, animated object that grants a skill once it has been active long enough. Outside
 * messages switch it with increase and decrease. While it is active, Update runs a counter through
 * six texture frames. Past 6 it spawns a light ray, calls learnedSkill, hides itself and stops for
 * good. learnedSkill saves the new power to PlayerPrefs, shows the ring and the text, and messages
 * the player given earlier through playerTarget.
 */
using UnityEngine;

//this is a version of learnElder that allows for the player to get skills
//without an old deer.

public class learnSkill : MonoBehaviour {
	public bool beginningElder;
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
		// Starts hidden, with the counter at zero, until increase is received.
		decrease();
	}
	
	public virtual void  Update (){
		if(isFinished == false) {
			transform.position = new Vector3(transform.position.x, transform.position.y, -.5f);
			
			if (transform.parent.localScale.x >= 0) {
				transform.localScale = new Vector3(.25f, transform.localScale.y, transform.localScale.z);
			} else {
				transform.localScale = new Vector3(-.25f, transform.localScale.y, transform.localScale.z);
			}
			
			if(isActivated) {
				// The counter climbs 3 per second while active and drains 1 per second while not,
				// so from zero about 2 seconds of activation reaches 6.
				counter += Time.deltaTime * 3;
			} else {
				counter -= Time.deltaTime;
				if(counter < 0) counter = 0;
			}
			
			// Each whole unit of counter picks one frame. Exact whole values match no range, so
			// the current texture stays for that frame.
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
			// isFinished makes this run once, and later increase or decrease calls are ignored.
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
	
	public virtual void  learnedSkill (){
		bool foundQuest = false;
		
		// finished goes to this object and then up through its parents.
		SendMessageUpwards("finished", SendMessageOptions.DontRequireReceiver);
		
		GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
		// WorldToScreenPoint gives pixels. Dividing by the screen size turns them into 0 to 1 GUI
		// coordinates, so x 960 on a 1920-wide screen becomes 0.5.
		Vector3 guiSpot = cam.camera.WorldToScreenPoint(transform.position);
		guiSpot.x = guiSpot.x / Screen.width;
		guiSpot.y = guiSpot.y / Screen.height;
		guiSpot.z = 0;
		Instantiate(learnGUI, guiSpot, Quaternion.Euler(0, 0, 0));
		GUIText learnedText = (Instantiate(learnText, new Vector3(0.5f, 0.15f, 0), Quaternion.Euler(0, 0, 0)) as GUIText);
		// beginningElder grants jump. Otherwise the first of dash, razor and antler still stored
		// as 0 is granted. If none qualifies, no power is set, but the ring, text and messages
		// still go out.
		if(beginningElder == true && foundQuest == false) {
			learnedText.text = "Learned Double Jump";
			PlayerPrefs.SetInt("jumpPower" + saveNum, 1);
			foundQuest = true;
		}
		
		if(PlayerPrefs.GetInt("dashPower" + saveNum) == 0 && foundQuest == false) {
			learnedText.text = "Learned Dash";
			PlayerPrefs.SetInt("dashPower" + saveNum, 1);
			foundQuest = true;
		}
		
		if(PlayerPrefs.GetInt("razorPower" + saveNum) == 0 && foundQuest == false) {
			learnedText.text = "Learned Razor Hoof";
			PlayerPrefs.SetInt("razorPower" + saveNum, 1);
			foundQuest = true;
		}
		
		if(PlayerPrefs.GetInt("antlerPower" + saveNum) == 0 && foundQuest == false) {
			learnedText.text = "Learned Piercing Antler";
			PlayerPrefs.SetInt("antlerPower" + saveNum, 1);
			foundQuest = true;
		}
		
		// target is only set through playerTarget.
		target.SendMessage("addPower", SendMessageOptions.DontRequireReceiver);
		GameObject guiObj = GameObject.Find("GUI");
		guiObj.BroadcastMessage("updateSkills", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void  alreadyUsed (){
		SendMessageUpwards("finished", SendMessageOptions.DontRequireReceiver);
	}
}
