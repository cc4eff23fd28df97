/*
 * Forwards each Player or invisible collider entering this trigger to the eagle's getPlayer.
 */
using UnityEngine;

[System.Serializable]
public class eagleGrabTrigger : MonoBehaviour {

	public GameObject eagle;
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" || other.tag == "invisible") {
			eagle.SendMessage("getPlayer", other.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
