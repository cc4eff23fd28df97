/*
 * When a player-tagged object enters, tells triggerObject and its children to present the flower,
 * spawns the take particle and removes this pickup.
 */
using UnityEngine;

public class flowerTrigger : MonoBehaviour {
	
public GameObject triggerObject;
public GameObject takeParticle;

	public void Start () {

	}
	
	public void Update () {
	
	}
	
	public void OnTriggerEnter(Collider other){
		if (other.tag == "Player" || other.tag == "invisible"){
			triggerObject.BroadcastMessage("presentFlower", SendMessageOptions.DontRequireReceiver);
			Instantiate(takeParticle, transform.position, Quaternion.Euler(0,0,0));
			Destroy(gameObject);
		}
	}
}
