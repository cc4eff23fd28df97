/*
 * Keeps a detached platform at this object's position. It broadcasts gotRide once when the object
 * named Player becomes the platform's child, and lostRide once when Player's parent becomes null.
 */
using UnityEngine;

[System.Serializable]

public class turtlePlatform : MonoBehaviour {
	
	public GameObject platform;
	private GameObject target;
	
	private bool isRiding;
	
	public void Start () {
		platform.transform.parent = null;
		target = GameObject.Find("Player");
	}
	
	public void Update () {
		platform.transform.position = transform.position;
		
		if (target.transform.parent == platform.transform && !isRiding) {
			isRiding = true;
			BroadcastMessage ("gotRide", target, SendMessageOptions.DontRequireReceiver);
		}
		
		if (target.transform.parent == null && isRiding) {
			isRiding = false;
			BroadcastMessage ("lostRide", SendMessageOptions.DontRequireReceiver);
		}
	}
	

}
