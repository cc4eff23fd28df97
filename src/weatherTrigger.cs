/*
 * Marks a region volume: when an object tagged Player enters, it broadcasts the handler for each
 * ticked region to the Generators object and its children. With several boxes ticked, each message
 * is sent in the listed order.
 */
using UnityEngine;
[System.Serializable]
public class weatherTrigger : MonoBehaviour {

	public bool orchardWeather;
	public bool cliffWeather;
	public bool snowWeather;
	public bool swampWeather;
	public bool caveWeather;
	public bool desertWeather;
	
	private GameObject generator;
	public virtual void Start  (){
		 // Found by name once, so a GameObject named Generators must exist when this starts.
		 generator = GameObject.Find("Generators");
	}
	
	public virtual void Update (){
		
	}
	
	public virtual void OnTriggerEnter  (Collider other){
	if (other.tag == "Player"){
		if (orchardWeather)generator.BroadcastMessage("useOrchardWeather", SendMessageOptions.DontRequireReceiver);
		if (cliffWeather)generator.BroadcastMessage("useCliffWeather", SendMessageOptions.DontRequireReceiver);
		if (snowWeather)generator.BroadcastMessage("useSnowWeather", SendMessageOptions.DontRequireReceiver);
		if (swampWeather)generator.BroadcastMessage("useSwampWeather", SendMessageOptions.DontRequireReceiver);
		if (caveWeather)generator.BroadcastMessage("useCaveWeather", SendMessageOptions.DontRequireReceiver);
		if (desertWeather)generator.BroadcastMessage("useDesertWeather", SendMessageOptions.DontRequireReceiver);
	 }
	}
	
	
}
