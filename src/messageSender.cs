/*
 * Broadcasts the configured method name to targetObject and its children when sendTheMessage is
 * called.
 */
using UnityEngine;

public class messageSender : MonoBehaviour {
	
public GameObject targetObject;
public string message;

	public void sendTheMessage(){
		targetObject.BroadcastMessage(message, SendMessageOptions.DontRequireReceiver);
	}
}
