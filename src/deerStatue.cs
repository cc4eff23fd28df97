/*
 * Grants one dark or light power rank once the player has stood in the statue's trigger for over
 * two seconds. Start reads the saved ranks for the current save slot and disables the statue if
 * its power is already owned. Update counts the charge time, and updatePowers writes the new rank
 * to PlayerPrefs, shows a power icon and, in game mode 1, copies the player's position into the
 * save slot.
 */
using UnityEngine;

[System.Serializable]
public class deerStatue : MonoBehaviour
{
	public string statuePower;
	public Material offMat;
	public Material onMat;
	public GameObject chargeParticle;
	public GameObject addPowerGUI;
	public bool eyesActive;
	private bool canUse;
	private bool isActivating;
	private float activateCounter;
	private int saveNum;
	public deerStatue()
	{
		canUse = true;
	}

	public void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		int playerDarkPower = PlayerPrefs.GetInt("darkPowerRank" + saveNum);
		int playerLightPower = PlayerPrefs.GetInt("lightPowerRank" + saveNum);
		// Each power is spent once the matching rank is reached: fire through lightning are dark
		// ranks 1 to 5, light through tame are light ranks 1 to 5. For example, an ice statue is
		// already spent when the dark rank is 3.
		if ((((((((((((statuePower == "fire") && (playerDarkPower >= 1)) || ((statuePower == "ice") && (playerDarkPower >= 2))) || ((statuePower == "hailstorm") && (playerDarkPower >= 3))) || ((statuePower == "fireshield") && (playerDarkPower >= 4))) || ((statuePower == "lightning") && (playerDarkPower >= 5))) || ((statuePower == "light") && (playerLightPower >= 1))) || ((statuePower == "vine") && (playerLightPower >= 2))) || ((statuePower == "teleport") && (playerLightPower >= 3))) || ((statuePower == "divine") && (playerLightPower >= 4))) || ((statuePower == "tame") && (playerLightPower >= 5))))
		{
			canUse = false;
		}
		if (!(eyesActive))
		{
			renderer.material = offMat;
		}
		else
		{
			renderer.material = onMat;
		}
		chargeParticle.particleSystem.Stop();
	}

	public void Update()
	{
		// Leaving the trigger resets activateCounter, so the two seconds must be spent in one
		// continuous stay.
		if (((canUse && isActivating)))
		{
			activateCounter += Time.deltaTime;
			if ((activateCounter > 2f))
			{
				renderer.material = onMat;
				chargeParticle.particleSystem.Stop();
				GameObject cam;
				cam = GameObject.Find("001 - Camera/Gameplay Camera");
				cam.SendMessage("startShaking", 2f, SendMessageOptions.DontRequireReceiver);
				// Clearing canUse stops Update from granting the power again on later frames.
				canUse = false;
				updatePowers();
			}
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if (((((other.tag == "Player") && canUse) || ((other.tag == "invisible") && canUse))))
		{
			isActivating = true;
			chargeParticle.particleSystem.Play();
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (((other.tag == "Player") || (other.tag == "invisible")))
		{
			isActivating = false;
			chargeParticle.particleSystem.Stop();
			activateCounter = 0;
		}
	}

	public void OnTriggerStay(Collider other)
	{
		if ((other.tag == "Enemy"))
		{
			// Enemies inside the statue's trigger are sent gotHit with 100 on every physics step
			// they stay.
			other.SendMessage("gotHit", 100, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void updatePowers()
	{
		if ((statuePower != null))
		{
			int rankUp = 0;
			int currentDarkPower = PlayerPrefs.GetInt("darkPowerRank" + saveNum);
			int currentLightPower = PlayerPrefs.GetInt("lightPowerRank" + saveNum);
			// Only before any power is owned, and only while the firstPower flag is unset, the
			// tutorial box is told to show an entry; the flag is set only if tutorialBox was
			// found, so the entry can still show later.
			if (((currentDarkPower == 0) && (currentLightPower == 0)))
			{
				int tutFirstPower = PlayerPrefs.GetInt("firstPower" + saveNum);
				if ((tutFirstPower == 0))
				{
					GameObject tutorialBox;
					tutorialBox = GameObject.Find("tutorialBox");
					if ((tutorialBox != null))
					{
						tutorialBox.BroadcastMessage("setTutorial", new Vector2(9, 4), SendMessageOptions.DontRequireReceiver);
						PlayerPrefs.SetInt("firstPower" + saveNum, 1);
					}
				}
			}
			if ((statuePower == "fire"))
			{
				// rankUp numbers the ten powers 1 to 10 across both trees: dark powers store the
				// same number as their rank, and light powers store rankUp minus five.
				rankUp = 1;
				PlayerPrefs.SetInt("darkPowerRank" + saveNum, 1);
				print("got fire");
			}
			if ((statuePower == "ice"))
			{
				rankUp = 2;
				PlayerPrefs.SetInt("darkPowerRank" + saveNum, 2);
				print("got ice");
			}
			if ((statuePower == "hailstorm"))
			{
				rankUp = 3;
				PlayerPrefs.SetInt("darkPowerRank" + saveNum, 3);
				print("got hail");
			}
			if ((statuePower == "fireshield"))
			{
				rankUp = 4;
				PlayerPrefs.SetInt("darkPowerRank" + saveNum, 4);
				print("got shield");
			}
			if ((statuePower == "lightning"))
			{
				rankUp = 5;
				PlayerPrefs.SetInt("darkPowerRank" + saveNum, 5);
				print("got lightning");
			}
			if ((statuePower == "light"))
			{
				rankUp = 6;
				PlayerPrefs.SetInt("lightPowerRank" + saveNum, 1);
				print("got light");
			}
			if ((statuePower == "vine"))
			{
				rankUp = 7;
				PlayerPrefs.SetInt("lightPowerRank" + saveNum, 2);
				print("got vine");
			}
			if ((statuePower == "teleport"))
			{
				rankUp = 8;
				PlayerPrefs.SetInt("lightPowerRank" + saveNum, 3);
				print("got teleport");
			}
			if ((statuePower == "divine"))
			{
				rankUp = 9;
				PlayerPrefs.SetInt("lightPowerRank" + saveNum, 4);
				print("got divine");
			}
			if ((statuePower == "tame"))
			{
				rankUp = 10;
				PlayerPrefs.SetInt("lightPowerRank" + saveNum, 5);
				print("got tame");
			}
			GameObject powerGui;
			powerGui = (GameObject)Instantiate(addPowerGUI, new Vector3(0.5f, 0.15f, 0), Quaternion.Euler(0, 0, 0));
			// The icon index is rankUp minus one, so fire gives 0 and tame gives 9; a statuePower
			// matching none of the names gives -1.
			powerGui.SendMessage("updateIcon", (rankUp - 1), SendMessageOptions.DontRequireReceiver);
			int gameMode = PlayerPrefs.GetInt("gameMode" + saveNum);
			if ((gameMode == 1))
			{
				// In game mode 1 the last player position and block become the save point.
				PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
				PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
				PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
				GameObject gui;
				gui = GameObject.Find("GUI");
				gui.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
