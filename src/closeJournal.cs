/*
 * A click first asks everything under the grandparent to run checkInventoryState, then asks
 * ancestors to turn off the journal.
 */
using UnityEngine;

public class closeJournal : MonoBehaviour {
	
	private bool over = false;
	
	void OnMouseEnter()
	{
		over = true;
	}
	
	void OnMouseExit()
	{
		over = false;
	}
	
	void OnMouseDown()
	{
		transform.parent.parent.BroadcastMessage("checkInventoryState", SendMessageOptions.DontRequireReceiver);
		SendMessageUpwards("turnOffJournal", SendMessageOptions.DontRequireReceiver);
	}
}
