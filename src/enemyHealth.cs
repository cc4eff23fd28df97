/*
 * Tracks an enemy's health and responds to messages such as gotHit, enemyHit, spikeHit, healing
 * and eating. Damage goes through a half-second canHurt cooldown, a hurt flash, and checkBar,
 * which picks a bar texture from the remaining fraction of health. While aggro it damages its
 * target on contact at most every half second. A saved friendly deer ignores gotHit and spikeHit.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemyHealth : MonoBehaviour
{
    public bool canHurt;
    public bool canBeEaten;
    public bool damageOnTouch;
    public bool spikesDontHurt;
    public int healthAmount = 1;
    public GameObject deathAnimation;
    public int attackPower = 1;
    public GameObject bloodAnimation;
    public GameObject healthBar;
    public bool attackEnemies;
    public Texture[] barTextures;
    public int reincarnationType;
    public Material hurtMaterial;
    public bool useForQuest;
    public GameObject saveParticle;
    public AudioClip saveSound;

    /// <summary>
    /// Stored as a float so checkBar's division keeps its fraction.
    /// </summary>
    private float origHealth;

    private float barXScale;

    private bool canDamage = true;

    private bool isAggro;

    private GameObject target;

    private Material mainMaterial;

    private int saveNum;

	private bool isSaved;

    // Use this for initialization
    void Start ()
    {
		// saveNum suffixes the lastKill, deerType and deerSaved keys, keeping them separate per
		// save.
		saveNum = PlayerPrefs.GetInt("saveNum");
        mainMaterial = transform.renderer.material;
        if (healthBar != null) barXScale = healthBar.transform.localScale.x;
        origHealth = healthAmount;
        if (healthBar != null) healthBar.renderer.enabled = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (healthBar != null)
        {
            // The bar's x scale takes the sign of this object's x scale, and a zero scale leaves
            // the bar unchanged.
            if (transform.localScale.x > 0)
            {
                Vector3 barScale = healthBar.transform.localScale;
                barScale.x = barXScale;
                healthBar.transform.localScale = barScale;
            }
            if (transform.localScale.x < 0)
            {
                Vector3 barScale = healthBar.transform.localScale;
                barScale.x = -barXScale;
                healthBar.transform.localScale = barScale;
            }
        }
    }
	
	void gotHit (int damageAmount) {
		if (canHurt && !isSaved) {
			canHurt = false;
			StartCoroutine(resetCanHurt());
			healthAmount -= damageAmount;
			checkBar();
			StartCoroutine(hurtFlash());
			// A gotHit kill adds 0.5 light karma, or 3.5 dark karma for a Friendly tag, and
			// records reincarnationType under lastKill for this save.
			if (healthAmount <= 0) {
				if (useForQuest) {
					SendMessageUpwards("removeObject", SendMessageOptions.DontRequireReceiver);
				}
				GameObject gui = GameObject.Find("GUI");
				if (gui != null) {
					if (transform.tag != "Friendly") {
						gui.BroadcastMessage("addLightKarma",0.5f);
					} else {
						gui.BroadcastMessage("addDarkKarma",3.5f);
					} 
				}
				Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0));
				PlayerPrefs.SetInt("lastKill" + saveNum,reincarnationType);
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// Works like gotHit but skips the saved check, quest removal, karma and lastKill.
	/// </summary>
	void enemyHit (int damageAmount) {
		if (canHurt) {
			canHurt = false;
			StartCoroutine(resetCanHurt());
			healthAmount -= damageAmount;
			checkBar();
			StartCoroutine(hurtFlash());
			if (healthAmount <= 0) {
				Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0));
				Destroy(gameObject);
			}
		}
	}
	
	void spikeHit () {
		// Spikes kill outright, whatever health remains.
		if (!spikesDontHurt && !isSaved) {		
			Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0));
			Destroy(gameObject);
		}
	}
	
	void gotHealed () {
		if (transform.tag == "Friendly") {
			healthAmount = (int)origHealth;
			checkBar();
			StartCoroutine(showHideBar());
		}
	}
	
	/// <summary>
	/// Capped at the starting health, so 8 of 10 plus 5 gives 10.
	/// </summary>
	void addHealth (int amount) {
		healthAmount += amount;
		if (healthAmount > origHealth) healthAmount = (int)origHealth;
		checkBar();
		StartCoroutine(showHideBar());
	}
	
	IEnumerator resetCanHurt () {
		yield return new WaitForSeconds (0.5f);
		canHurt = true;
	}
	
	void checkBar () {
		if (healthAmount > 0 && healthBar != null) {
			// With 10 starting health and 5 textures, health 10 gives index 4 and health 3 gives
			// floor(1.5), which is index 0. Health 1 gives 0, which is raised to 1 so a bar still
			// shows.
			int barNum = Mathf.FloorToInt(healthAmount / origHealth * barTextures.Length);
			if (barNum <= 0) barNum = 1;
			healthBar.renderer.material.mainTexture = barTextures[barNum-1];
			showBar();
		}
	}
	
	void showBar () {
		healthBar.renderer.enabled = true;
	}
	
	IEnumerator showHideBar () {
		healthBar.renderer.enabled = true;
		yield return new WaitForSeconds (4);
		healthBar.renderer.enabled = false;
	}

	void healthOn () {
		canHurt = true;
	}

	void healthOff () {
		canHurt = false;
	}
	
	void eatMeat (GameObject other) {
		if (canBeEaten) {
			other.BroadcastMessage("gotFood", 6f, SendMessageOptions.DontRequireReceiver);
			Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0,0,0));
			Destroy(gameObject);
		}
	}
	
	void OnTriggerStay (Collider other) {
		// Only the startAggro target is hit, and resetDamage limits this to once every 0.5 s.
		// Blood spawns midway between the two objects.
		if (isAggro && target == other.gameObject && damageOnTouch && canDamage) {
			canDamage = false;
			other.BroadcastMessage("OnDamage", attackPower, SendMessageOptions.DontRequireReceiver);
			other.BroadcastMessage("enemyHit", attackPower, SendMessageOptions.DontRequireReceiver);
			other.BroadcastMessage("hitByTarget", gameObject, SendMessageOptions.DontRequireReceiver);
			Vector3 pos = (transform.position + other.transform.position) / 2;
			Instantiate(bloodAnimation, pos, Quaternion.Euler(-90,0,0));
			StartCoroutine(resetDamage());
		}
	}

	// Save friendly deer
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" || other.tag == "invisible") {
			if (!isSaved) {
				// Only the two friendly deer clones with stored deerType 5 count. isSaved then
				// blocks repeats, so deerSaved rises once per deer.
				if (transform.name == "DeerFriendly(Clone)" || transform.name == "DeerFriendlyFemale(Clone)") {
					int deerType = PlayerPrefs.GetInt("deerType" + saveNum);
					if (deerType == 5) {
						isSaved = true;
						PlayerPrefs.SetInt("deerSaved" + saveNum, PlayerPrefs.GetInt("deerSaved" + saveNum) + 1);
						doSavedAnim();
					}
				
				}
			}
		}
	}


	void OnDamage (int amount) {
		
	}
	
	IEnumerator resetDamage () {
		yield return new WaitForSeconds(0.5f);
		canDamage = true;
	}
	
	void startAggro (GameObject other) {
		isAggro = true;
		target = other;
	}
	
	void endAggro () {
		isAggro = false;
	}
	
	IEnumerator hurtFlash () {
		transform.renderer.material = hurtMaterial;
		yield return new WaitForSeconds(0.25f);
		transform.renderer.material = mainMaterial;
	}

	/// <summary>
	/// Clears both aggro and canDamage to stop contact damage.
	/// </summary>
	void gotTamed () {
		canDamage = false;
		isAggro = false;
	}

	void doSavedAnim () {
		saveParticle.particleSystem.Play();
		audio.PlayOneShot(saveSound);
	}
}
