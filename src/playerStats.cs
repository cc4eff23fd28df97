using UnityEngine;

/// <summary>
/// The stats of the save slot, on the deer and on any animal it is reborn as, so both forms answer
/// OnDamage, gotFood and the rest: health, hunger, energy and experience are saved under their
/// keys with the slot number appended and shown by the GUI's deerGuiManager.
/// </summary>
[System.Serializable]
public class playerStats : MonoBehaviour {
	
	public float hungerLoss = 0.05f; //hunger lost each second, so a full stomach lasts 200 seconds
	
	private int health;
	private float hunger;
	private float energy;
	private int experience;
	
	private float counter;
	private bool isDead;
	
	private GameObject gui; //the GUI that shows the bars
	
	private int saveNum;
	
	public virtual void Start () {
		// The defaults are the values a new game writes.
		saveNum = PlayerPrefs.GetInt("saveNum");
		health = PlayerPrefs.GetInt("health" + saveNum, 10);
		// A life after death starts with the health of a new game.
		if(health == 0) health = 10;
		hunger = PlayerPrefs.GetFloat("hunger" + saveNum, 10f);
		energy = PlayerPrefs.GetFloat("energy" + saveNum, 10f);
		experience = PlayerPrefs.GetInt("experience" + saveNum);
		
		gui = GameObject.Find("GUI");
		
		saveStats();
		gui.BroadcastMessage("updateExp", experience, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void Update () {
		if(!isDead) {
			counter += Time.deltaTime;
			
			// Once a second hunger falls and energy comes back a point, as deerGuiManager refills
			// its bar.
			if(counter >= 1f) {
				counter = 0;
				hunger = Mathf.Max(hunger - hungerLoss, 0);
				energy = Mathf.Min(energy + 1, 10f);
				saveStats();
			}
		}
	}
	
	//saves the stats to the slot and updates the bars
	public virtual void saveStats () {
		PlayerPrefs.SetInt("health" + saveNum, health);
		PlayerPrefs.SetFloat("hunger" + saveNum, hunger);
		PlayerPrefs.SetFloat("energy" + saveNum, energy);
		PlayerPrefs.SetInt("experience" + saveNum, experience);
		
		gui.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
		gui.BroadcastMessage("updateHunger", hunger, SendMessageOptions.DontRequireReceiver);
		gui.BroadcastMessage("updateEnergy", energy, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void OnDamage (int amount) {
		if(!isDead) {
			health = Mathf.Max(health - amount, 0);
			saveStats();
			
			// What follows the fade is the death scene's.
			if(health == 0) {
				isDead = true;
				BroadcastMessage("died", SendMessageOptions.DontRequireReceiver);
				gui.BroadcastMessage("doFade", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	// Food sends an int and a caught animal a float; an int is taken here as a float.
	public virtual void gotFood (float amount) {
		hunger = Mathf.Min(hunger + amount, 10f);
		saveStats();
		
		BroadcastMessage("eatAnimation", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void gotExp (int amount) {
		experience += amount;
		
		gui.BroadcastMessage("updateExp", experience, SendMessageOptions.DontRequireReceiver);
		
		// The deer grows where deerGuiManager shows the experience as full, at 100 times the
		// form plus one, up to the adult.
		int deerType = PlayerPrefs.GetInt("deerType" + saveNum);
		
		if(deerType < 4 && experience >= 100 * (deerType + 1)) {
			experience = 0;
			BroadcastMessage("growUp", SendMessageOptions.DontRequireReceiver);
		}
		
		PlayerPrefs.SetInt("experience" + saveNum, experience);
	}
	
	public virtual void doEnergy (float amount) {
		energy = Mathf.Max(energy - amount, 0);
		saveStats();
	}
	
	// Essence pickups send (16, 16); x is the amount taken.
	public virtual void doEssence (Vector2 essence) {
		PlayerPrefs.SetInt("lifeEssence" + saveNum, PlayerPrefs.GetInt("lifeEssence" + saveNum) + (int)essence.x);
	}
	
	//in passive mode the last position becomes the save point
	public virtual void savePassiveGame () {
		if(PlayerPrefs.GetInt("gameMode" + saveNum) == 1) {
			PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
			PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
			PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
			
			gui.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
		}
	}
}
