/*
 * Relays mouse interaction on this object to its ancestors by message, passing the object's name.
 * Hovering or clicking asks for info. Pressing while hovered calls takeAssign and then
 * checkForInfo, and releasing while hovered calls setAssign.
 */
using UnityEngine;

public class assign : MonoBehaviour {
	bool over;
	
	void OnMouseEnter() {
		over = true;
		gameObject.SendMessageUpwards("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnMouseExit() {
		over = false;
	}
	
	void OnMouseDown() {
		gameObject.SendMessageUpwards("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0) && over) {
			gameObject.SendMessageUpwards("takeAssign", gameObject.name, SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessageUpwards("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
		
		if(Input.GetMouseButtonUp(0) && over) gameObject.SendMessageUpwards("setAssign", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}
}
