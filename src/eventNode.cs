/*
 * Stores the manager sent through eventObject. When a collider tagged triggerTag enters, it
 * reports lostObject to that manager and destroys itself.
 */
using UnityEngine;

public class eventNode : MonoBehaviour {
	public string triggerTag = "triggerobject";
	
	private GameObject eventTarget;

	void Start () {}
	
	void Update () {}
	
	void eventObject(GameObject manager) {
		eventTarget = manager;
	}	
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == triggerTag) {
			eventTarget.SendMessage("lostObject", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
}
