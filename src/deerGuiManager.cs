/*
 * Drives three HUD bars for health, hunger and energy on a 0 to 10 scale, plus an experience icon.
 * Each update method saves the previous value and resets that bar's timer. Update then animates
 * the bar from the old width to the new one over about 0.2 seconds. Energy refills one point per
 * second up to 10.
 */
using UnityEngine;
using System.Collections;

public class deerGuiManager : MonoBehaviour {
	
	public GUITexture healthBar;
	public GUITexture hungerBar;
	public GUITexture energyBar;
	
	public Texture[] invTextures;
	
	private float healthAmount = 10f;
	private float hungerAmount = 10f;
	private float energyAmount = 10f;
	
	private float oldHealth;
	private float oldHunger;
	private float oldEnergy;
	
	private float healthTime;
	private float hungerTime;
	private float energyTime;
	
	private int expAmount;
	private float energyCounter;
	private int saveNum;

	// Use this for initialization
	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
	}
	
	// Update is called once per frame
	void Update () {
		
		// Refilling goes through updateEnergy so each step animates; at 7 energy the bar is full
		// after about three seconds.
		if(energyAmount < 10f)
		{
			energyCounter += Time.deltaTime;
			
			if(energyCounter >= 1f)
			{
				energyCounter = 0;
				updateEnergy(energyAmount + 1);
			}
		}
		else
			energyAmount = 10f;
		
		if(healthTime < 1f)
		{
			healthTime += Time.deltaTime * 5;

			if(healthAmount >= 0)
			{
				var width = Mathf.Lerp(oldHealth/10, healthAmount/10, healthTime);
				Vector3 scale = healthBar.transform.localScale;
				scale.x = width;
				healthBar.transform.localScale = scale;
				Vector3 position = healthBar.transform.localPosition;
				// Scale is a fraction of full width, and placing the centre half of it past 0.215
				// keeps the left edge fixed; at 5 health the scale is 0.5 and the centre is 0.465.
				position.x = 0.215f + healthBar.transform.localScale.x/2;
				healthBar.transform.localPosition = position;
			}
		}
		
		if(hungerTime < 1f)
		{
			hungerTime += Time.deltaTime * 5;
			
			if(hungerAmount >= 0)
			{
				var width = Mathf.Lerp(oldHunger/10, hungerAmount/10, hungerTime);
				Vector3 scale = hungerBar.transform.localScale;
				scale.x = width;
				hungerBar.transform.localScale = scale;
				Vector3 position = hungerBar.transform.localPosition;
				position.x = 0.215f + hungerBar.transform.localScale.x/2;
				hungerBar.transform.localPosition = position;
			}
		}
		
		if(energyTime < 1f)
		{
			energyTime += Time.deltaTime * 5;
			
			if(energyAmount >= 0)
			{
				var width = Mathf.Lerp(oldEnergy/10, energyAmount/10, energyTime);
				Vector3 scale = energyBar.transform.localScale;
				scale.x = width;
				energyBar.transform.localScale = scale;
				Vector3 position = energyBar.transform.localPosition;
				position.x = 0.215f + energyBar.transform.localScale.x/2;
				energyBar.transform.localPosition = position;
			}
		}
	}
	
	public void updateHealth(int health)
	{
		// Negative health is clamped to zero, while hunger and energy are stored as given.
		if(health < 0)
			health = 0;
			
		healthTime = 0;
		oldHealth = healthAmount;
		healthAmount = health;
	}
	
	public void updateHunger(float hunger)
	{
		hungerTime = 0;
		oldHunger = hungerAmount;
		hungerAmount = hunger;
	}
	
	public void updateEnergy(float energy)
	{
		energyTime = 0;
		oldEnergy = energyAmount;
		energyAmount = energy;
	}
	
	public void updateExp(int exp)
	{
		// The stored deer type plus one becomes a multiplier, and only stored types 0 to 3 update
		// the icon.
		var deerType = PlayerPrefs.GetInt("deerType" + saveNum);
		deerType+=1;
		
		if(deerType < 5)
		{
			expAmount = exp;
			
			// Each icon covers a band of about eleven points times the multiplier; stored type 1
			// gives a multiplier of 2, so 30 experience falls in 24 to 44 and shows
			// invTextures[1].
			if(expAmount >= 0*deerType && expAmount <= 11*deerType)
				guiTexture.texture = invTextures[0];
			if(expAmount >= 12*deerType && expAmount <= 22*deerType)
				guiTexture.texture = invTextures[1];
			if(expAmount >= 23*deerType && expAmount <= 33*deerType)
				guiTexture.texture = invTextures[2];
			if(expAmount >= 34*deerType && expAmount <= 44*deerType)
				guiTexture.texture = invTextures[3];
			if(expAmount >= 45*deerType && expAmount <= 55*deerType)
				guiTexture.texture = invTextures[4];
			if(expAmount >= 56*deerType && expAmount <= 66*deerType)
				guiTexture.texture = invTextures[5];
			if(expAmount >= 67*deerType && expAmount <= 77*deerType)
				guiTexture.texture = invTextures[6];
			if(expAmount >= 78*deerType && expAmount <= 88*deerType)
				guiTexture.texture = invTextures[7];
			if(expAmount >= 89*deerType && expAmount <= 99*deerType)
				guiTexture.texture = invTextures[8];
				
			// At 100 times the multiplier the last icon shows, then resetExp zeroes the total and
			// shows the first icon a second later.
			if(expAmount >= 100*deerType)
			{
				guiTexture.texture = invTextures[9];
				StartCoroutine(resetExp());
			}
		}
	}
	
	public IEnumerator resetExp()
	{
		expAmount = 0;
		yield return new WaitForSeconds(1f);
		updateExp(expAmount);
	}
}
