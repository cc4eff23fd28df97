using UnityEngine;
using System.Collections;
using System.Linq;
using UnityScript.Lang;

	[System.Serializable]
public class mainTerrain : MonoBehaviour
{
	public GameObject testBlock = null;
	public bool useOrchard = true;
	public bool useCliff = false;
	public bool useSwamp = false;
	public bool useSnow = false;
	public bool useCave = false;
	public bool useDesert = false;
	
	public int biomeCount = 8;
	public xmlManager xmlScript;
	
	public GameObject[] orchardTerrain;
	public GameObject[] cliffTerrain;
	public GameObject[] swampTerrain;
	public GameObject[] snowTerrain;
	public GameObject[] caveTerrain;
	public GameObject[] desertTerrain;
	
	private GameObject[] terrainObjects;
	
	public GameObject terrain;
	private int curBlock;
	private bool canCheck = true;
	private string blockRecord;
	private Vector3 lastEndPosition;
	
	private Array usedObjects;
	private int origBiomeCount;
	private bool canSpawnStatue = false;
	
	private int saveCount = 5;
	private int elderCount = 10;
	private int uncommonCount = 3;
	private int altarCount = 20;
	private int questCount = 5;
	private string currentBiome;
	
	private GameObject[] allTerrain;
	private int saveNum;
	
	private int gameFinished;
	
	
	public void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		gameFinished = PlayerPrefs.GetInt("gameFinished" + saveNum);
		
		allTerrain = swampTerrain.Concat(cliffTerrain).Concat(orchardTerrain).Concat(snowTerrain).Concat(caveTerrain).Concat(desertTerrain).ToArray();
		
		// These are the ids of the three fixed starting blocks that deleteGame writes into a fresh
		// save file.
		usedObjects = new Array(0, 1, 2); // first 3 blocks (and first generated block) are already used.
		
		//Load in last block biome and biome count
		currentBiome = PlayerPrefs.GetString("currentBiome" + saveNum);
		int savedBiomeCount = PlayerPrefs.GetInt("biomeCount" + saveNum);
		// Zero means no saved count, so the inspector value is kept. A saved count that reached
		// exactly 0 is treated the same way.
		if(savedBiomeCount != 0) biomeCount = savedBiomeCount;
		if(biomeCount == 0) updateBiomeCount();
		saveCount = PlayerPrefs.GetInt("saveCount" + saveNum);
		elderCount = PlayerPrefs.GetInt("elderCount" + saveNum);
		uncommonCount = PlayerPrefs.GetInt("uncommonCount" + saveNum);
		questCount = PlayerPrefs.GetInt("questCount" + saveNum);
		altarCount = PlayerPrefs.GetInt("altarCount" + saveNum);
		
		// A loaded count is mid-biome unless it is still the one its biome began with, which
		// updateBiomeCount keeps (a save without it is taken as mid-biome); the entrance is
		// placed only at that one.
		origBiomeCount = (savedBiomeCount != 0) ? PlayerPrefs.GetInt("origBiomeCount" + saveNum, biomeCount + 1) : biomeCount;
		PlayerPrefs.SetInt("origBiomeCount" + saveNum, origBiomeCount);
		
		// When the save has no biome, the last enabled flag in this order wins. No randomness is
		// used despite the comment.
		if(currentBiome == string.Empty) //Have to randomly choose a biome
		{
			if(useOrchard) 
			{
				terrainObjects = orchardTerrain;
				currentBiome = "orchard";
			}
			if(useCliff)
			{
				terrainObjects = cliffTerrain;
				currentBiome = "cliff";
			}
			if(useSwamp)
			{
				terrainObjects = swampTerrain;
				currentBiome = "swamp";
			}
			if(useSnow)
			{
				terrainObjects = snowTerrain;
				currentBiome = "snow";
			}
			if(useCave)
			{
				terrainObjects = caveTerrain;
				currentBiome = "cave";
			}
			if(useDesert)
			{
				terrainObjects = desertTerrain;
				currentBiome = "desert";
			}
		
		}
		else // Load the current biome
		{
			if(currentBiome == "orchard") terrainObjects = orchardTerrain;
			if(currentBiome == "cliff") terrainObjects = cliffTerrain;
			if(currentBiome == "swamp") terrainObjects = swampTerrain;
			if(currentBiome == "snow") terrainObjects = snowTerrain;
			if(currentBiome == "cave") terrainObjects = caveTerrain;
			if(currentBiome == "desert") terrainObjects = desertTerrain;
		}
		PlayerPrefs.SetString("currentBiome" + saveNum, currentBiome);
		
		// An empty biome array forces a new biome to be chosen on the first Update.
		if(terrainObjects.Length == 0) biomeCount = 0;
		
		//Load the last Vector3 position
		float lastPosX = PlayerPrefs.GetFloat("lastPosX" + saveNum);
		float lastPosY = PlayerPrefs.GetFloat("lastPosY" + saveNum);
		// A stored X of 0 is read as no saved position. Generation then starts after the three
		// fixed blocks, which sit at x 0, 37 and 74.
		if(lastPosX == 0)
			lastEndPosition = new Vector3(111.5f, 0, 0);
		else
			lastEndPosition = new Vector3(lastPosX, lastPosY, 0);
		
	}
	
	public void deleteGame()
	{
		//Delete save file
		int saveCurNum = saveNum;
		string docPath = Application.persistentDataPath;
		string fn = "SaveData" + saveNum + ".xml";
		System.IO.StreamWriter sw;
		string path = docPath + "/" + fn;
		System.IO.FileInfo newFile = new System.IO.FileInfo(path);
		// The save file is recreated with only the three starting blocks, using the same element
		// layout that spawnNewBlock writes.
		newFile.Delete();
		sw = newFile.CreateText();
		sw.WriteLine("<0><type>orchard-elder01(Clone)</type><x>0</x><y>0</y><z>0</z></0>");
		sw.WriteLine("<1><type>orchard-uncommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>");
		sw.WriteLine("<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>");
		sw.Close();

		// These global, unnumbered options are read before the reset and written back afterwards,
		// so clearing a slot keeps the player's settings.
		int shadowHolder = PlayerPrefs.GetInt("shadowSet");
		int dofHolder = PlayerPrefs.GetInt("dofSet");
		int bloomHolder = PlayerPrefs.GetInt("bloomSet");
		int sunshaftHolder = PlayerPrefs.GetInt("sunshaftSet");
		int contrastHolder = PlayerPrefs.GetInt("contrastSet");
		int vignetteHolder = PlayerPrefs.GetInt("vignetteSet");
		int grainHolder = PlayerPrefs.GetInt("grainSet");
		int tutorialSet = PlayerPrefs.GetInt("tutorialSet");
		float sound = PlayerPrefs.GetFloat("volumeSet");
		
		//Reset player values
		PlayerPrefs.SetInt("playerBlock" + saveNum, -1);
		PlayerPrefs.SetInt("health" + saveNum, 10);
		PlayerPrefs.SetFloat("hunger" + saveNum, 10.0f);
		PlayerPrefs.SetFloat("energy" + saveNum, 10.0f);
		PlayerPrefs.SetInt("experience" + saveNum, 0);
		PlayerPrefs.SetInt("currentBlock" + saveNum, 0);
		PlayerPrefs.SetInt("deerType" + saveNum, 0);
		PlayerPrefs.SetInt("questNum" + saveNum, 0);
		PlayerPrefs.SetInt("questStage" + saveNum, 0);
		PlayerPrefs.SetInt("lastKill" + saveNum, 0);
		PlayerPrefs.SetInt("altarStage" + saveNum, 0);
		PlayerPrefs.SetInt("relicStage" + saveNum, 0);
		PlayerPrefs.SetInt("reincarnationType" + saveNum, 0);
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, string.Empty);
		
		//Reset biomes
		PlayerPrefs.SetString("currentBiome" + saveNum, string.Empty);
		PlayerPrefs.SetInt("biomeCount" + saveNum, 0);
		PlayerPrefs.SetInt("saveCount" + saveNum, 0);
		PlayerPrefs.SetInt("elderCount" + saveNum, 0);
		PlayerPrefs.SetInt("uncommonCount" + saveNum, 0);
		PlayerPrefs.SetInt("questCount" + saveNum, 0);
		PlayerPrefs.SetInt("altarCount" + saveNum, 0);
		PlayerPrefs.SetFloat("lastPosX" + saveNum, 0);
		PlayerPrefs.SetFloat("lastPosY" + saveNum, 0);
	
		//Reset all deer powers/karma
		PlayerPrefs.SetFloat("darkKarma" + saveNum, 0);
		PlayerPrefs.SetFloat("lightKarma" + saveNum, 0);
		PlayerPrefs.SetInt("darkPowerRank" + saveNum, 0);
		PlayerPrefs.SetInt("lightPowerRank" + saveNum, 0);
		PlayerPrefs.SetInt("powerLimit" + saveNum, 0);
		PlayerPrefs.SetInt("dashPower" + saveNum, 0);
		PlayerPrefs.SetInt("jumpPower" + saveNum, 0);
		PlayerPrefs.SetInt("razorPower" + saveNum, 0);
		PlayerPrefs.SetInt("antlerPower" + saveNum, 0);
		
		//Reset day and last save info
		PlayerPrefs.SetFloat("playerX" + saveNum, 0);
		PlayerPrefs.SetFloat("playerY" + saveNum, 0);
		PlayerPrefs.SetInt("days" + saveNum, 0);
		PlayerPrefs.SetFloat("saveX" + saveNum, 0);
		PlayerPrefs.SetFloat("saveY" + saveNum, 0);
		PlayerPrefs.SetInt("saveBlock" + saveNum, 0);
		PlayerPrefs.SetFloat("sunPos" + saveNum, 0);
		PlayerPrefs.SetFloat("sunGoTime" + saveNum, 0);
		PlayerPrefs.SetString("sunDay" + saveNum, string.Empty);
		PlayerPrefs.SetString("sunNight" + saveNum, string.Empty);
		PlayerPrefs.SetFloat("moonPos" + saveNum, 0);
		PlayerPrefs.SetFloat("moonGoTime" + saveNum, 0);
		PlayerPrefs.SetString("moonDay" + saveNum, string.Empty);
		PlayerPrefs.SetString("moonNight" + saveNum, string.Empty);
		PlayerPrefs.SetInt("firstBaby" + saveNum, 0);
		PlayerPrefs.SetInt("firstPower" + saveNum, 0);
		PlayerPrefs.SetInt("gameFinished" + saveNum, 0);
		PlayerPrefs.SetInt("deerSaved" + saveNum, 0);
		
		//Reset game data info
		for(int i = 0; i < 15; i++) // inventory
		{
			PlayerPrefs.SetInt("slot" + (i + 1) + "Id" + saveCurNum, 0);
			PlayerPrefs.SetInt("slot" + (i + 1) + "Amount" + saveCurNum, 0);
		}
		for(int i = 0; i < 6; i++) // assignments
		{
			PlayerPrefs.SetInt("assign" + (i + 1) + "Id" + saveCurNum, 0);
			PlayerPrefs.SetInt("assign" + (i + 1) + "Amount" + saveCurNum, 0);
		}
		
		PlayerPrefs.SetFloat("startTime" + saveCurNum, 0);
		
		PlayerPrefs.SetInt("rescueDeer" + saveCurNum, 0);
		PlayerPrefs.SetInt("isCarnivore" + saveCurNum, 0);
		PlayerPrefs.SetInt("luck" + saveCurNum, 0);
		PlayerPrefs.SetInt("killedInSpikes" + saveCurNum, 0);
		PlayerPrefs.SetInt("lifeEssence" + saveCurNum, 0);
		PlayerPrefs.SetInt("lastKill" + saveCurNum, 0);
		PlayerPrefs.SetInt("isBeginning" + saveCurNum, 0);
		PlayerPrefs.SetInt("witchHazel" + saveCurNum, 0);
		PlayerPrefs.SetInt("congregation" + saveCurNum, 0);
		PlayerPrefs.SetInt("leapoffaith" + saveCurNum, 0);
		PlayerPrefs.SetInt("monocle" + saveCurNum, 0);
		PlayerPrefs.SetInt("risenSub" + saveCurNum, 0);
		PlayerPrefs.SetInt("skunksGone" + saveCurNum, 0);
		PlayerPrefs.SetInt("familyPicture" + saveCurNum, 0);
		PlayerPrefs.SetInt("rescueDeer" + saveCurNum, 0);
		
		//reset options and tutorial holders
		PlayerPrefs.SetInt("shadowSet", shadowHolder);
		PlayerPrefs.SetInt("dofSet", dofHolder);
		PlayerPrefs.SetInt("bloomSet", bloomHolder);
		PlayerPrefs.SetInt("sunshaftSet", sunshaftHolder);
		PlayerPrefs.SetInt("contrastSet", contrastHolder);
		PlayerPrefs.SetInt("vignetteSet", vignetteHolder);
		PlayerPrefs.SetInt("grainSet", grainHolder);
		PlayerPrefs.SetInt("tutorialSet", tutorialSet);
		PlayerPrefs.SetFloat("volumeSet", sound);
		PlayerPrefs.SetInt("firstTimeLoaded", 1);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		//Before spawning new block, check if we need a new biome. If so, create a new bio, and update out biomeCount
		
		GameObject[] previousTerrain = null;
		
		if(biomeCount <= 0)
		{
			// generate new object if possible in this following area
			canSpawnStatue = true;
			int rand = Random.Range(0, 6);	
			
			// questCount keeps decreasing on every spawn until a quest block resets it to 10.
			// Below -30, the biome is picked from quest progress instead of at random.
			if(questCount < -30) //been far from this kind of biome for too long. try to force a new biome
			{
				rand = forceBiome(); //ForceBiome() checks inventory/current player info to determine if a forced biome is needed
				print("rand biome chosen: " + rand);
				// This clamps the counter so the forced choice is taken once. Later picks stay
				// random until the counter falls below -30 again.
				questCount = -30; //prevent crash in the beginning
			}
			
			// previousTerrain holds the previous block set. If the roll picks an empty biome,
			// terrainObjects still equals it, and the check below forces another roll on the next frame.
			previousTerrain = terrainObjects; //to revert back in case we don't choose a biome
			
			if(rand == 0 && orchardTerrain.Length != 0) //Orchard + no issues
			{ 
				terrainObjects = orchardTerrain;
				currentBiome = "orchard";
				updateBiomeCount(); //Creates new biome count , a new biome name, and saves to player
			}
			if(rand == 1 && cliffTerrain.Length != 0) 
			{
				terrainObjects = cliffTerrain;
				currentBiome = "cliff";
				updateBiomeCount();
			}
			if(rand == 2 && swampTerrain.Length != 0) 
			{ 
				terrainObjects = swampTerrain;
				currentBiome = "swamp";
				updateBiomeCount();
			}
			if(rand == 3 && caveTerrain.Length != 0) 
			{ 
				terrainObjects = caveTerrain;
				currentBiome = "cave";
				updateBiomeCount();
			}
			if(rand == 4 && snowTerrain.Length != 0) 
			{ 	
				terrainObjects = snowTerrain;
				currentBiome = "snow";
				updateBiomeCount();
			}
			if(rand == 5 && desertTerrain.Length != 0) 
			{ 
				terrainObjects = desertTerrain;
				currentBiome = "desert";
				updateBiomeCount();
			}
		}
		
		// When biomeCount was positive, previousTerrain stays null, so this only catches an empty current
		// biome. Rolling the same biome again also counts as "didn't change", which resets the
		// counter and rolls again.
		if(terrainObjects.Length == 0 || terrainObjects == previousTerrain) //Biome did not have a second part or didnt change
			biomeCount = 0; //Force to choose a new biome next check
		
		
		
	}
	
	public void updateBiomeCount()
	{
		biomeCount = Random.Range(18, 24);
		origBiomeCount = biomeCount;
		PlayerPrefs.SetInt("biomeCount" + saveNum, biomeCount);
		PlayerPrefs.SetInt("origBiomeCount" + saveNum, origBiomeCount);
		PlayerPrefs.SetString("currentBiome" + saveNum, currentBiome);		
	}
	
	
	public void spawnNewBlock(int withId)
	{
		// A set testBlock replaces random generation once, then is cleared so later spawns are
		// random. This path does not touch counters or usedObjects.
		if(testBlock == null)
		{
			
			// update counters whenever a new blocks spawns
			biomeCount--;
			elderCount--;
			saveCount--;
			uncommonCount--;
			questCount--;
			altarCount--;
			
			PlayerPrefs.SetInt("saveCount" + saveNum, saveCount);
			PlayerPrefs.SetInt("elderCount" + saveNum, elderCount);
			PlayerPrefs.SetInt("uncommonCount" + saveNum, uncommonCount);
			PlayerPrefs.SetInt("altarCount" + saveNum, altarCount);
			PlayerPrefs.SetInt("questCount" + saveNum, questCount);
			PlayerPrefs.SetInt("biomeCount" + saveNum, biomeCount);
			PlayerPrefs.SetString("currentBiome" + saveNum, currentBiome);
			
			GameObject newObject = null;
			int k;
			
			// At zero the biome's exit block is placed. Update then sees biomeCount <= 0 and picks
			// the next biome before the next spawn.
			if(biomeCount != 0) // normal generation
			{
				// The first block after a new biome count is set is the biome's entrance.
				// updateBiomeCount sets origBiomeCount equal to biomeCount, and the decrement
				// above makes biomeCount equal origBiomeCount - 1 exactly once per biome.
				if(biomeCount != origBiomeCount - 1)
				{
					bool allowGeneration = true;
					
					float darkKarma = PlayerPrefs.GetFloat("darkKarma" + saveNum);
					float lightKarma = PlayerPrefs.GetFloat("lightKarma" + saveNum);
					int darkPowerRank = PlayerPrefs.GetInt("darkPowerRank" + saveNum);
					int lightPowerRank = PlayerPrefs.GetInt("lightPowerRank" + saveNum);
					int powerLimit = PlayerPrefs.GetInt("powerLimit" + saveNum);
						
					GameObject theBlock;
					
					// chance generate statues
					int statueRandom = Random.Range(0, 4);
					if(statueRandom == 3 && canSpawnStatue) // 25 percent chance and limit to 1 statue per biome
					{
						if(darkPowerRank < powerLimit && lightPowerRank < powerLimit) // limit number of powers deer can have through power limit
						{
						
							// This is the share of light karma. A dark power is granted when the
							// share is below a uniform roll, so the dark branch runs with the
							// share of dark karma. For example, dark 3 and light 1 give 0.25, so
							// the dark branch runs with about a 75% chance. When both are zero,
							// the division gives NaN and the equality check below resets the share
							// to .5.
							float karmaComparer = lightKarma / (darkKarma + lightKarma);
							// These agree with the formula at the extremes: with dark 0 the share
							// is 1 (always light), with light 0 it is 0 (always dark).
							if(darkKarma == 0 && lightKarma != 0) karmaComparer = 1;
							if(darkKarma != 0 && lightKarma == 0) karmaComparer = 0;
							if(darkKarma == lightKarma) karmaComparer = .5f;
							
							float karmaRoll = Random.Range(0.0f ,1.0f);					
							
							if(karmaComparer < karmaRoll) // grant dark power
							{
								theBlock = checkForDarkPower(darkPowerRank);
								
								if(theBlock != null) // spawn dark statue
								{
									newObject = (GameObject)Instantiate(theBlock, lastEndPosition, Quaternion.Euler(0,0,0));
									allowGeneration = false;
									canSpawnStatue = false;
								}	
							}
							else // grant light power
							{
								theBlock = checkForLightPower(lightPowerRank);
								
								if(theBlock != null) // spawn light statue
								{
									newObject = (GameObject)Instantiate(theBlock, lastEndPosition, Quaternion.Euler(0,0,0));
									allowGeneration = false;	
									canSpawnStatue = false;
								}
							}
						}
						else
						{
							// This branch is reached when either rank has hit powerLimit; only
							// the side still under it is offered its next statue.
							if(darkPowerRank < powerLimit)
							{
								theBlock = checkForDarkPower(darkPowerRank);
								
								if(theBlock != null) // spawn dark statue
								{
									newObject = (GameObject)Instantiate(theBlock, lastEndPosition, Quaternion.Euler(0,0,0));
									allowGeneration = false;		
									canSpawnStatue = false;
								}
							}
							if(lightPowerRank < powerLimit)
							{
								theBlock = checkForLightPower(lightPowerRank);
								
								if(theBlock != null) // spawn light statue
								{
									newObject = (GameObject)Instantiate(theBlock, lastEndPosition, Quaternion.Euler(0,0,0));
									allowGeneration = false;
									canSpawnStatue = false;
								}
							}
						}
					}
					
					if(allowGeneration)
					{
						// The int Range upper bound is exclusive, giving 21 outcomes from 0 to 20.
						// The tiers are: 0–1 uncommon, 2 save, 3–5 quest, 6 puzzle, 7 altar, 8–11
						// less common, and 12–20 common. The tier comments count 20 slots, not 21.
						int randNum = Random.Range(0,21); //0 to 20
						Array goodList = new Array();
						string debugMessage = null; // used for debugging
						
						// The gated tiers only add blocks when their counter is at or below zero.
						// Otherwise the list stays empty, nothing spawns, and the method retries.
						if(randNum >= 0 && randNum <= 1 && uncommonCount <= 0)
						{ 
							for(int q = 0; q < terrainObjects.Length; q++) 
								{
									k = terrainObjects[q].name.IndexOf("-uncommon-");	
									if(k != -1) // current terrain object includes "uncommon"
									{
										goodList.Add(terrainObjects[q]);
										// The cooldown is reset for each matching block found,
										// even before one is chosen. If the chosen block then
										// fails, for example a dash block without dash power, the
										// cooldown is still consumed.
										uncommonCount = 8;
										PlayerPrefs.SetInt("uncommonCount" + saveNum, uncommonCount);
										debugMessage = "Uncommon";
									}
								}
						}
						if(randNum == 2 && saveCount <= 0) 
						{ 
							for(int i = 0; i < terrainObjects.Length; i++) 
							{
								k = terrainObjects[i].name.IndexOf("save");	
								if(k != -1) // current terrain object includes "save"
								{
									goodList.Add(terrainObjects[i]);
									saveCount = 10;
									PlayerPrefs.SetInt("saveCount" + saveNum, saveCount);
									debugMessage = "Save";
								}
							}
						}
						
						if(randNum >= 3 && randNum <= 5 && questCount <= 0)
						{ 
							GameObject questHolder = getQuestBlock();
							if(questHolder != null)
							{
								goodList.Add(questHolder); 
								debugMessage = "Quest";
							}
						}
						
						if(randNum == 6)
						{
							for(int m = 0; m < terrainObjects.Length; m++) 
							{
								k = terrainObjects[m].name.IndexOf("-puzzle");	
								if(k != -1) // current terrain object includes "puzzle"
								{
									goodList.Add(terrainObjects[m]);
									debugMessage = "Puzzle";
								}
							}
						}
						
						// 5% chance - only have about 6 altar blocks
						if(randNum == 7 && altarCount <= 0 && gameFinished == 0 && PlayerPrefs.GetInt("relicStage" + saveNum) > 0) 
						{
							for(int n = 0; n < terrainObjects.Length; n++) 
							{
								k = terrainObjects[n].name.IndexOf("-altar");	
								if(k != -1) // current terrain object includes "altar"
								{
									goodList.Add(terrainObjects[n]);
									altarCount = 20;
									PlayerPrefs.SetInt("altarCount" + saveNum, altarCount);
									debugMessage = "Altar";
								}
							}
						}
						
						// 20% chance
						if(randNum >= 8 && randNum <= 11)
						{ 
							for(int p = 0; p < terrainObjects.Length; p++) 
							{
								k = terrainObjects[p].name.IndexOf("-lesscommon");	
								if(k != -1) // current terrain object includes "lesscommon"
								{
									goodList.Add(terrainObjects[p]);
									debugMessage = "Less Common";
								}
							}
						}
						
						// 45% chance
						if(randNum > 11)
						{ 
							for(int o = 0; o < terrainObjects.Length; o++) 
							{
								k = terrainObjects[o].name.IndexOf("-common-");	
								if(k != -1) // current terrain object includes "common"
								{
									goodList.Add(terrainObjects[o]);
									debugMessage = "Common";
								}
							}
						}
						
						
						//spawn in chosen new block
						int j = 0;
						GameObject chosenBlock = null;
						
						// This picks among every matching block gathered above. Several tiers can
						// contribute only when their randNum ranges overlap, which they do not, so
						// the list holds one tier's matches. Random.Range with ints excludes the
						// upper bound, so rand is always a valid index when the list is non-empty.
						int rand = Random.Range(0, goodList.length); // select a random generation type from above selections
						if(goodList.length != 0 && goodList.length != 1) // more than one block was selected
						{
							chosenBlock = goodList[rand] as GameObject;
							j = chosenBlock.name.IndexOf("dash");
							if(j == -1) // none of the selected blocks were a dash type block
								newObject = (GameObject)Instantiate(goodList[rand] as GameObject, lastEndPosition, Quaternion.Euler(0,0,0));
							else 
							{ // dash type was chosen for spawning
								// A dash block only spawns once dash power is owned. Otherwise
								// newObject stays null and the method retries.
								if(PlayerPrefs.GetInt("dashPower" + saveNum) == 1) // can allow object spawn with dash power in inventory
									newObject = (GameObject)Instantiate(goodList[rand] as GameObject, lastEndPosition, Quaternion.Euler(0,0,0));
								else // cannot spawn a dash block. deer is still locked
									print("BLOCK THAT REQUIRES DASH SHOWED UP. HAVE TO RETRY.");
							}	
						}
						
						if(goodList.length == 1) // last block remaining will spawn in regardless (hard failsafe)
						{
							chosenBlock = goodList[0] as GameObject;
							j = chosenBlock.name.IndexOf("dash");
							if(j == -1) // this block is not a dash block
								newObject = (GameObject)Instantiate(goodList[0] as GameObject, lastEndPosition, Quaternion.Euler(0,0,0));
							else
							{
								if(PlayerPrefs.GetInt("dashPower" + saveNum) == 1) // can allow object spawn with dash power in inventory
									newObject = (GameObject)Instantiate(goodList[0] as GameObject, lastEndPosition, Quaternion.Euler(0,0,0));
								else
									print("BLOCK THAT REQUIRES DASH SHOWED UP. HAVE TO RETRY");
							}	
						}
						
						if(goodList.length == 0)
						{
							if(debugMessage == null) print ("No block was chosen. Requirements were not met for given type.");
							else print("Failed to choose " + debugMessage + " block.");
						}
					}	
				}
				else //Spawn entrance, check for normal spawning later
				{
					for(int y = 0; y < terrainObjects.Length; y++) 
					{
						k = terrainObjects[y].name.IndexOf("entrance");	
						if(k != -1) // current terrain object includes "entrance"
							newObject = (GameObject)Instantiate(terrainObjects[y], lastEndPosition, Quaternion.Euler(0,0,0));
					}
				}
			} 
			else 
			{
				for(int z = 0; z < terrainObjects.Length; z++) //Spawn exit
				{
					k = terrainObjects[z].name.IndexOf("exit");	
					if(k != -1) // current terrain object includes "exit"
						newObject = (GameObject)Instantiate(terrainObjects[z], lastEndPosition, Quaternion.Euler(0,0,0));
				}
			}
			
			if(newObject != null)
			{
				// The id is recorded so a later loadBlock with the same id is skipped.
				usedObjects.Add(withId);
				newObject.transform.parent = terrain.transform;
				newObject.BroadcastMessage("receiveId", withId, SendMessageOptions.DontRequireReceiver);
				
				
				//Move the object
				GameObject startPoint = newObject.transform.Find("Start Point").gameObject;
				// Aligns the block's "Start Point" child with the previous block's end. With
				// lastEndPosition (111.5, 0, 0) and a Start Point at local (-10, 2, 0), the block
				// root lands at (121.5, -2, 0). The offset is the local position, so this assumes
				// the child has no parent rotation or scale in between.
				newObject.transform.position = lastEndPosition -  startPoint.transform.localPosition;		
				
				Vector3 newPosition = newObject.transform.position;
				// Depth is forced to 0 so every block lies on one plane, whatever its Start Point
				// depth.
				newPosition.z = 0;
				newObject.transform.position = newPosition;
				
				lastEndPosition = newObject.transform.Find("End Point").gameObject.transform.position;
				
				//Save the position
				PlayerPrefs.SetFloat("lastPosX" + saveNum, newObject.transform.Find("End Point").gameObject.transform.position.x);
				PlayerPrefs.SetFloat("lastPosY" + saveNum, newObject.transform.Find("End Point").gameObject.transform.position.y);
				
				//Save the block in XML
				string blockType = newObject.transform.name;
				// This record is parsed by loadBlock by tag position. The id must be the first
				// tag, and the type keeps Unity's "(Clone)" suffix.
				blockRecord = "<" + withId + "><type>" + blockType + "</type><x>" + newObject.transform.position.x + "</x><y>" + newObject.transform.position.y + "</y><z>" + newObject.transform.position.z + "</z></" + withId + ">";
				BroadcastMessage("CreateXML", blockRecord, SendMessageOptions.DontRequireReceiver);
			} else {
				// Nothing spawned, for example a dash block picked without dash power, an empty
				// pick list, or a biome with no entrance or exit block. After a failed normal pick
				// the biome counter is restored to undo the decrement and the spawn is retried
				// recursively. A biome without an entrance or exit goes on without one: the counter
				// is kept, so the retry is a normal pick. The other cooldown counters are not
				// restored, so each retry lowers them again.
				if(biomeCount != 0 && biomeCount != origBiomeCount - 1) biomeCount = biomeCount + 1;
				// This only ends once some block instantiates. If the current biome can never
				// yield a normal block, the recursion never ends.
				spawnNewBlock(withId);
			}
		}
		else
		{
			// testing object that disables random spawning
			GameObject newObject = (GameObject)Instantiate(testBlock, lastEndPosition, Quaternion.Euler(0,0,0));
			testBlock = null;
			newObject.transform.parent = terrain.transform;
			newObject.BroadcastMessage("receiveId", withId, SendMessageOptions.DontRequireReceiver);
			
			
			//Move the object
			GameObject startPoint = newObject.transform.Find("Start Point").gameObject;
			newObject.transform.position = lastEndPosition -  startPoint.transform.localPosition;		
			
			Vector3 newPosition = newObject.transform.position;
			newPosition.z = 0;
			newObject.transform.position = newPosition;
			
			lastEndPosition = newObject.transform.Find("End Point").gameObject.transform.position;
			
			//Save the position
			PlayerPrefs.SetFloat("lastPosX" + saveNum, newObject.transform.Find("End Point").gameObject.transform.position.x);
			PlayerPrefs.SetFloat("lastPosY" + saveNum, newObject.transform.Find("End Point").gameObject.transform.position.y);
			
			//Save the block in XML
			string blockType = newObject.transform.name;
			blockRecord = "<" + withId + "><type>" + blockType + "</type><x>" + newObject.transform.position.x + "</x><y>" + newObject.transform.position.y + "</y><z>" + newObject.transform.position.z + "</z></" + withId + ">";
			BroadcastMessage("CreateXML", blockRecord, SendMessageOptions.DontRequireReceiver);		
		}
	}
	
	public IEnumerator loadBlock(string blockInfo)
	{
		
		
		
		// get type
		int type1 = blockInfo.IndexOf("<type>");
		int type2 = blockInfo.IndexOf("</type>");
		// The length is 13 shorter than the span, so 7 characters are dropped from the end.
		// "<type>orchard-elder01(Clone)</type>" yields "orchard-elder01", matching the prefab name
		// without Unity's "(Clone)" suffix.
		string blockType = blockInfo.Substring((type1+6), (type2-type1-13));
		
		int blockNumber = -1;
		for(int i = 0; i < allTerrain.Length; i++)
		{
			string objectName = allTerrain[i].name;
			if( objectName == blockType ) // found object was current
			{
				blockNumber = i;
				i = allTerrain.Length;
			}
		}
		if(blockNumber == -1) print ("NO BLOCK WAS FOUND WHEN LOOKING TO LOAD A NEW BLOCK");
		
		
		// get x position
		int x1 = blockInfo.IndexOf("<x>");
		int x2 = blockInfo.IndexOf("</x>");
		string blockX = blockInfo.Substring((x1+3), (x2-x1-3));
		float xFloat = UnityBuiltins.parseFloat(blockX);
		
		// get y position
		int y1 = blockInfo.IndexOf("<y>");
		int y2 = blockInfo.IndexOf("</y>");
		string blockY = blockInfo.Substring((y1+3), (y2-y1-3));
		float yFloat = UnityBuiltins.parseFloat(blockY);
		
		// get z position
		int z1 = blockInfo.IndexOf("<z>");
		int z2 = blockInfo.IndexOf("</z>");
		string blockZ = blockInfo.Substring((z1+3), (z2-z1-3));
		float zFloat = UnityBuiltins.parseFloat(blockZ);
		
		// get id
		int bracket1 = blockInfo.IndexOf("<");
		int bracket2 = blockInfo.IndexOf(">");
		// The second Substring argument is a length, not an end index. This gives the right text
		// only because the string starts with "<", so bracket1 is 0. For "<12>", bracket2 is 3 and
		// the length is 2, which gives "12".
		string idString = blockInfo.Substring((bracket1+1), (bracket2-1));
		int id = UnityBuiltins.parseInt(idString); 
		if(usedObjects == null) 
		{
			usedObjects = new Array(0, 1, 2); 
			print("used objects was built");
		}
		
		// Ids already present, such as the three starting blocks 0, 1 and 2 or blocks spawned this
		// session, are skipped so the same block is not built twice.
		for(int o = 0; o < usedObjects.length; o++)
		{
			object arrayObj = usedObjects[o];
			if(object.Equals(arrayObj, id)) // this block was already used
			{
				id = -1; // do not load this block	
				o = usedObjects.length; // get out of this loop
			}
		}
		if(id != -1 && blockNumber != -1) // this block was not already loaded and is valid
		{
			// load new object by brute forcing building it
			usedObjects.Add(id);
			GameObject newBlock = (GameObject)Instantiate(allTerrain[blockNumber], new Vector3(xFloat, yFloat, zFloat), Quaternion.Euler(0,0,0));
			newBlock.transform.parent = terrain.transform;
			newBlock.BroadcastMessage("receiveId", id, SendMessageOptions.DontRequireReceiver);
			
			// wait for it to do its setup
			yield return new WaitForSeconds(0.1f);
		
			//commit laws of physics and manners to its soul
			if(newBlock != null) newBlock.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	public void removeBlockId(int theId)
	{
		// Removing at i shifts the next element into i, which is then skipped. Duplicate ids next
		// to each other may therefore survive.
		for(int i=0; i<usedObjects.length; i++)
		{
			object arrayObj = usedObjects[i];
			if(object.Equals(theId, arrayObj))
			{
				usedObjects.RemoveAt(i);
			}
		}
	}
	
	
	public GameObject checkForDarkPower(int darkPowerRank)
	{
		GameObject returnObj = null;
		int i = 0;
		
		if(darkPowerRank == 0)
		{
			// The last matching prefab wins. Ranks outside 0–4 return null, and then no statue
			// spawns.
			for(int z = 0; z < terrainObjects.Length; z++) 
				{
					i = terrainObjects[z].name.IndexOf("cave-statue-fire");	
					if(i != -1) // current terrain includes fire statue
						returnObj = terrainObjects[z];
				}
		}
		
		if(darkPowerRank == 1)
		{
			for(int z = 0; z < terrainObjects.Length; z++) 
				{
					i = terrainObjects[z].name.IndexOf("ice");	
					if(i != -1) // current terrain includes ice statue
						returnObj = terrainObjects[z];
				}
		}
		
		if(darkPowerRank == 2)
		{
			for(int z = 0; z < terrainObjects.Length; z++) 
				{
					i = terrainObjects[z].name.IndexOf("hail");	
					if(i != -1) // current terrain includes hail statue
						returnObj = terrainObjects[z];
				}
		}
		
		if(darkPowerRank == 3)
		{
			for(int z = 0; z < terrainObjects.Length; z++) 
				{
					i = terrainObjects[z].name.IndexOf("fireshield");	
					if(i != -1) // current terrain includes fireshield statue
						returnObj = terrainObjects[z];
				}
		}
		
		if(darkPowerRank == 4)
		{
			for(int z = 0; z < terrainObjects.Length; z++) 
				{
					i = terrainObjects[z].name.IndexOf("lightning");	
					if(i != -1) // current terrain includes lightning statue
						returnObj = terrainObjects[z];
				}
		}
		
		return returnObj;
	}
	
	public GameObject checkForLightPower(int lightPowerRank)
	{
		GameObject returnObj = null;
		
		int i = 0;
		
		if(lightPowerRank == 0)
		{
			for(int z = 0; z < terrainObjects.Length; z++) 
				{
					i = terrainObjects[z].name.IndexOf("cliff-statue-light");	
					if(i != -1) // current terrain includes light statue
						returnObj = terrainObjects[z];
				}
		}
		
		if(lightPowerRank == 1)
		{
			for(int z = 0; z < terrainObjects.Length; z++) 
				{
					i = terrainObjects[z].name.IndexOf("cliff-statue-vine");	
					if(i != -1) // current terrain includes vine statue
						returnObj = terrainObjects[z];
				}
		}
		
		if(lightPowerRank == 2)
		{
			for(int z = 0; z < terrainObjects.Length; z++) 
				{
					i = terrainObjects[z].name.IndexOf("teleport");	
					if(i != -1) // current terrain includes teleport statue
						returnObj = terrainObjects[z];
				}
		}
		
		if(lightPowerRank == 3)
		{
			for(int z = 0; z < terrainObjects.Length; z++) 
				{
					i = terrainObjects[z].name.IndexOf("divine");	
					if(i != -1) // current terrain includes divine statue
						returnObj = terrainObjects[z];
				}
		}
		
		if(lightPowerRank == 4)
		{
			for(int z = 0; z < terrainObjects.Length; z++) 
				{
					i = terrainObjects[z].name.IndexOf("tame");	
					if(i != -1) // current terrain includes tame statue
						returnObj = terrainObjects[z];
				}
		}
		
		return returnObj;
	}
	
	public GameObject getQuestBlock()
	{
		print("Started looking for a quest block...");
	 	int questNum = PlayerPrefs.GetInt("questNum" + saveNum);
		int questStage = PlayerPrefs.GetInt("questStage" + saveNum);
			
		string questToFind = null;
		
		// match up first letters of quest block, add more lines if more quests added
		if((questNum == 1 && questStage == 2) || (questNum == 2 && questStage == 1)) questToFind = "hermit";
		if((questNum == 2 && questStage == 3)) questToFind = "elder01";
		if((questNum == 3 && questStage == 1)) questToFind = "leap";
		if((questNum == 3 && questStage == 2) || (questNum == 4 && questStage == 1)) questToFind = "sadwoman";
		if((questNum == 4 && questStage == 2) || (questNum == 5 && questStage == 1)) questToFind = "priest";
		if((questNum == 5 && questStage == 2)) questToFind = "ghost";
		if((questNum == 6 && questStage == 1)) questToFind = "oasis";
		if((questNum == 6 && questStage == 2)) questToFind = "ghost";
		if((questNum == 6 && questStage == 3)) questToFind = "elder01";
		if((questNum == 7 && questStage == 1)) questToFind = "turtle";
		if((questNum == 8 && questStage == 1)) questToFind = "elder01";
		if((questNum == 8 && questStage == 2) || (questNum == 9 && questStage == 1)) questToFind = "witch1";
		if((questNum == 9 && questStage == 2) || (questNum == 10 && questStage == 1)) questToFind = "witch2";
		if((questNum == 10 && questStage == 2) || (questNum == 11 && questStage == 1)) questToFind = "-sub";
		if((questNum == 11 && questStage == 2)) questToFind = "elder01";
		if((questNum == 12 && questStage == 1)) questToFind = "deer-rescue";
		if((questNum == 12 && questStage == 2)) questToFind = "eagle";
		if((questNum == 13 && questStage == 1 && gameFinished == 0)) questToFind = "altar";
		
		GameObject returnBlock = null;
		int i = 0;
		
		// Returns the first match. Finding a quest block sets the quest cooldown to 10 and delays
		// altars by 5 more spawns.
		if(questToFind != null && questToFind != string.Empty) // came out with some valid value
			for(int z = 0; z < terrainObjects.Length; z++) 
			{
				i = terrainObjects[z].name.IndexOf(questToFind);	
				if(i != -1) // current terrain includes the quest block
				{
					returnBlock = terrainObjects[z];
					// If nothing matches, returnBlock is null. The caller then leaves the pick
					// list empty and retries.
					questCount = 10;
					altarCount += 5;
					PlayerPrefs.SetInt("altarCount" + saveNum, altarCount);
					PlayerPrefs.SetInt("questCount" + saveNum, questCount);
					print("Found quest block: " + returnBlock.name + " - Should spawn now!");
					return returnBlock;
				}
			}
		else
			print ("GOT STUCK WHEN LOOKING FOR QUEST. GAME BREAKING");
		
		return returnBlock;
	}
	
	
	
	
	
	
	//Forcing a biome as if we were almost out of unique blocks and needed to force the next biome to refresh
	public int forceBiome()
	{
		print("Forcing a biome to spawn next");
	 	int questNum = PlayerPrefs.GetInt("questNum" + saveNum);
		int questStage = PlayerPrefs.GetInt("questStage" + saveNum);
		
		int newBiome = 0;
		
		if((questNum == 1 && questStage == 2) || (questNum == 2 && questStage == 1)) newBiome = 2;
		if(questNum == 2 && questStage == 3) newBiome = Random.Range(1, 7);
		if(questNum == 3 && questStage == 1) newBiome = 2;
		if((questNum == 3 && questStage == 2) || (questNum == 4 && questStage == 1)) newBiome = 6;
		if((questNum == 4 && questStage == 2) || (questNum == 5 && questStage == 1)) newBiome = 3;
		if(questNum == 5 && questStage == 2) newBiome = 3;
		if(questNum == 6 && questStage == 1) newBiome = 6;
		if(questNum == 6 && questStage == 2) newBiome = 3;
		if(questNum == 6 && questStage == 3) newBiome = Random.Range(1, 7);
		if(questNum == 7 && questStage == 1) newBiome = 4;
		if(questNum == 8 && questStage == 1) newBiome = Random.Range(1,7);
		
		if((questNum == 8 && questStage == 2) || (questNum == 9 && questStage == 1)) newBiome = 4;
		if((questNum == 9 && questStage == 2) || (questNum == 10 && questStage == 1)) newBiome = 1;
		if((questNum == 10 && questStage == 2) || (questNum == 11 && questStage == 1)) newBiome = 2;
		if(questNum == 11 && questStage == 2) newBiome = Random.Range(1, 7);
		
		if(questNum == 12 && questStage == 1) newBiome = 5;
		if(questNum == 12 && questStage == 2) newBiome = 2;
		if(questNum == 13 && questStage == 1) newBiome = Random.Range(1, 7);
		
		// Update's switch uses 0–5, while the table uses 1–6. The numbers here map to Update's
		// order: 1 orchard, 2 cliff, 3 swamp, 4 cave, 5 snow, 6 desert. Random.Range(1, 7) gives
		// 1–6. Unmatched quest states leave 0, which becomes -1 and matches no biome.
		newBiome = newBiome - 1; // +1 will be added in main terrain
		
		return newBiome;
	}
	
	
	
	
	public void repositionPlayer()
	{
		int matchId = PlayerPrefs.GetInt("playerBlock" + saveNum);
		// Blocks answer through matchedId with their position when the id matches. playerBlock is
		// -1 after a reset.
		terrain.BroadcastMessage("returnMatchId", matchId, SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void matchedId(Vector3 pos)
	{
		GameObject theDeer  = GameObject.FindGameObjectWithTag("Player");
		// The player is placed 2 units right of and 6 units above the matched block's position.
		if(theDeer != null) theDeer.transform.position = pos + new Vector3(2,6,0);
	}
}
