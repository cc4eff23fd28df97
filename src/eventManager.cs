/*
 * Counts the objects in objectsToDestroy, hands each one this manager through an eventObject
 * message, and decrements the count on each lostObject call. When the count reaches zero, it waits
 * activateDelay, swaps placeholderObject for finishedObject, adds light karma through the GUI and
 * removes itself.
 */
using UnityEngine;
using System.Collections;

public class eventManager : MonoBehaviour {
	public GameObject placeholderObject;
	public GameObject finishedObject;
	public GameObject[] objectsToDestroy;
	
	public float activateDelay;
	
	private int objectCount;
	
	void Start () {
		for(int i = 0; i < objectsToDestroy.Length; i++) {
			objectsToDestroy[i].SendMessage("eventObject", gameObject, SendMessageOptions.DontRequireReceiver);
			objectCount++;
		}
	}

	void Update () {}
	
	public IEnumerator lostObject() {
		objectCount--;
		
		if(objectCount <= 0) {
			yield return new WaitForSeconds(activateDelay);
			finishedObject.SetActive(true);
			placeholderObject.SetActive(false);
			
			GameObject gui = GameObject.Find("GUI");
			gui.BroadcastMessage("addLightKarma", 4.0f, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
}
