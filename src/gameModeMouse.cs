/*
 * A menu button that tints when pressed and resets its colour on any left release; if the pointer
 * is still over it, it broadcasts its own name to menu as gameModeSelected.
 */
using UnityEngine;

public class gameModeMouse : MonoBehaviour {
	
	public GameObject menu;
	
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
		guiTexture.color = new Color(0.0f,0.25f,0.5f,0.25f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonUp(0))
		{
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
			
			if(over)
				menu.BroadcastMessage("gameModeSelected", transform.name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
