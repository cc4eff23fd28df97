/*
 * Moves the weather effects to follow the player, remembers the current region for each save slot
 * in PlayerPrefs, and turns weather on and off in cycles. Start loads the saved region into the
 * region flags, then starts a weather period at once or after a delay. Each period rolls for wind
 * and thunder, then runs the current region's handler. That handler broadcasts start or stop
 * messages to the rain, snow, wind and thunder objects. stopWeather later ends the period and
 * calls startWeather again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class weatherGenerator : MonoBehaviour {

	public GameObject rain;
	public GameObject wind;
	public GameObject snow;
	public GameObject thunder;
	
	/// <summary>
	/// True from the start of a weather period until stopWeather ends it; most region handlers send
	/// their messages only while it is set.
	/// </summary>
	private bool usingWeather;
	private GameObject target;
	
	/// <summary>
	/// Fade flags read by Update; the matching volume ramp runs at half a unit per second, and the
	/// flag clears once the volume reaches its limit.
	/// </summary>
	private bool rainSoundOn;
	private bool rainSoundOff;
	/// <summary>
	/// Rolled at each period start and cleared by stopWeather; the cliff, swamp and desert handlers
	/// read them.
	/// </summary>
	private bool useWind;
	private bool useThunder;
	
	/// <summary>
	/// For any of the six known region names, setSavedWeather leaves exactly one of these true.
	/// </summary>
	private bool usingOrchard;
	private bool usingCliff;
	private bool usingCave;
	private bool usingSnow;
	private bool usingSwamp;
	private bool usingDesert;
	
	/// <summary>
	/// Stored under lastWeatherUsed plus the slot number, so each save slot keeps its own region.
	/// </summary>
	private string lastWeatherUsed;
	
	private bool isIndoors;
	
	private int saveNum;
	
	
	public virtual void Start  (){
		saveNum = PlayerPrefs.GetInt("saveNum");
		lastWeatherUsed = PlayerPrefs.GetString("lastWeatherUsed" + saveNum);
		// An empty string means nothing has been saved for this slot yet, so the orchard region is
		// used and saved.
		if (lastWeatherUsed == string.Empty){
			lastWeatherUsed = "orchard";
			PlayerPrefs.SetString("lastWeatherUsed" + saveNum, lastWeatherUsed);
		}
		
		 target = GameObject.FindGameObjectWithTag("Player");
		setSavedWeather();
		// A roll below 33 starts weather at once, about a one in three chance; for example, 20
		// calls forceStartWeather, while 50 waits in startWeather.
		float randomNum = Random.Range(0f, 100f);
			if (randomNum >= 33) {
				 StartCoroutine(startWeather());
			}else{
				forceStartWeather();
			}
			
	}
	public virtual void findPlayer  (){
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	public virtual void Update (){
		// Looks the player up again when the reference is missing, such as when no tagged object
		// existed at Start.
		if ( target == null)  findPlayer ();
		// Keeps this object at the player's x position and 5 units above the player's y, leaving z
		// unchanged.
		float targetX = target.transform.position.x;
		Vector3 position = transform.position;
		position.x = targetX;
		transform.position = position;
		position = transform.position;
		position.y = target.transform.position.y + 5;
		transform.position = position;
 
 		if (rainSoundOn){
 		rain.audio.volume = rain.audio.volume + (Time.deltaTime/2);
 			if (rain.audio.volume >= 1){
 				rainSoundOn = false;
 			}
 		}
 		
 		if (rainSoundOff){
 		rain.audio.volume = rain.audio.volume - (Time.deltaTime/2);
 			if (rain.audio.volume <= 0){
 				rainSoundOff = false;
 			}
 		}
 		
 				    
	}

	/// <summary>
	/// Region names other than the six listed leave all the flags as they were.
	/// </summary>
	public virtual void setSavedWeather  (){ 
	  if (lastWeatherUsed == "orchard"){
	  usingOrchard = true;
	  usingCliff = false;
	  usingCave = false;
	  usingSnow = false;
	  usingSwamp = false;
	  usingDesert = false;
	  }
	  
	  if (lastWeatherUsed == "cliff"){
	  usingOrchard = false;
	  usingCliff = true;
	  usingCave = false;
	  usingSnow = false;
	  usingSwamp = false;
	  usingDesert = false;
	  }
	  
	    if (lastWeatherUsed == "cave"){
	  usingOrchard = false;
	  usingCliff = false;
	  usingCave = true;
	  usingSnow = false;
	  usingSwamp = false;
	  usingDesert = false;
	  }
	  
	    if (lastWeatherUsed == "snow"){
	  usingOrchard = false;
	  usingCliff = false;
	  usingCave = false;
	  usingSnow = true;
	  usingSwamp = false;
	  usingDesert = false;
	  }
	    if (lastWeatherUsed == "swamp"){
	  usingOrchard = false;
	  usingCliff = false;
	  usingCave = false;
	  usingSnow = false;
	  usingSwamp = true;
	  usingDesert = false;
	  }
	    if (lastWeatherUsed == "desert"){
	  usingOrchard = false;
	  usingCliff = false;
	  usingCave = false;
	  usingSnow = false;
	  usingSwamp = false;
	  usingDesert = true;
	  }
	}

	public virtual IEnumerator startWeather  (){

			 // The int overload of Random.Range excludes its maximum, so the wait is 120 to 179
			 // whole seconds.
			 yield return new WaitForSeconds( Random.Range(120, 180));
			usingWeather = true;
			float windChance = Random.Range(0f, 100f);
			float thunderChance = Random.Range(0f, 100f);
			// Wind is used when its roll is below 30 and thunder when its roll is below 50, so
			// about 30 and 50 percent of the time.
			if (windChance >= 30)useWind = false; else useWind = true;
			if (thunderChance >= 50)useThunder = false; else useThunder = true;
			 initiateParticles ();
	}
	public virtual void forceStartWeather  (){
		usingWeather = true;
			float windChance = Random.Range(0f, 100f);
			float thunderChance = Random.Range(0f, 100f);
			if (windChance >= 30)useWind = false; else useWind = true;
			if (thunderChance >= 50)useThunder = false; else useThunder = true;
			 initiateParticles ();
	}

	public virtual void initiateParticles  (){
		// Indoors the region handler is skipped, but stopWeather is still scheduled, so the cycle
		// keeps running and wentOutdoors can apply the region later.
		if (!isIndoors){
			if (usingOrchard) useOrchardWeather();
			if (usingCliff) useCliffWeather();
			if (usingCave) useCaveWeather();
			if (usingSnow) useSnowWeather();
			if (usingSwamp) useSwampWeather();
			if (usingDesert) useDesertWeather();
		}
		StartCoroutine(stopWeather());
	}

	public virtual IEnumerator stopWeather  (){
			 // Started with each weather start; it clears every effect after 60 to 89 seconds, then
			 // waits for the next start.
			 yield return new WaitForSeconds( Random.Range(60, 90));
			usingWeather = false;
			useWind = false;
			useThunder = false;
			rain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			wind.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			thunder.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
			StartCoroutine(startWeather());
	}
	
	/// <summary>
	/// Starts rain and stops the other effects; the region is recorded and the flags resynced even
	/// with no active period, so the next period uses it.
	/// </summary>
	public virtual void useOrchardWeather  (){
		if (usingWeather)rain.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather)snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather)wind.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather)thunder.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		
		lastWeatherUsed = "orchard";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "orchard");
		setSavedWeather();
	}
	/// <summary>
	/// Rain always, with wind and thunder only if this period rolled them.
	/// </summary>
	public virtual void useCliffWeather  (){
		if (usingWeather)rain.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather)snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather && useWind) wind.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather &&useThunder) print("thunder should have started");
		if (usingWeather &&useThunder) thunder.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		lastWeatherUsed = "cliff";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "cliff");
		setSavedWeather();
	}
	/// <summary>
	/// Stops every effect regardless of usingWeather.
	/// </summary>
	public virtual void useCaveWeather  (){
		rain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		wind.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		thunder.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		lastWeatherUsed = "cave";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "cave");
		setSavedWeather();
	}
	public virtual void useSnowWeather  (){
		if (usingWeather)rain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather)snow.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather)wind.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather)thunder.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		lastWeatherUsed = "snow";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "snow");
		setSavedWeather();
	}
	/// <summary>
	/// Rain with optional wind; thunder is stopped.
	/// </summary>
	public virtual void useSwampWeather  (){
		if (usingWeather)rain.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather)snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather &&useWind) wind.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather)thunder.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		lastWeatherUsed = "swamp";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "swamp");
		setSavedWeather();
	}
	/// <summary>
	/// Stops snow and may start wind and thunder; no message goes to the rain object.
	/// </summary>
	public virtual void useDesertWeather  (){
		 if (usingWeather)snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather && useWind) print("wind should have started");
		if (usingWeather &&useWind) wind.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		if (usingWeather &&useThunder) print("should be using thunder");
		if (usingWeather &&useThunder) thunder.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		lastWeatherUsed = "desert";
		PlayerPrefs.SetString("lastWeatherUsed" + saveNum, "desert");
		setSavedWeather();

	}
	
	/// <summary>
	/// Stops rain, snow and wind; the thunder object gets no message here.
	/// </summary>
	public virtual void wentIndoors  (){
		isIndoors = true;
		rain.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		snow.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		wind.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
	}
	public virtual void wentOutdoors  (){
		isIndoors = false;
		// Effects are restored only during an active period; otherwise the next period start
		// applies the region.
		if (usingWeather){
			if (usingOrchard) useOrchardWeather();
			if (usingCliff) useCliffWeather();
			if (usingCave) useCaveWeather();
			if (usingSnow) useSnowWeather();
			if (usingSwamp) useSwampWeather();
			if (usingDesert) useDesertWeather();
		}
	}
	
	
}
