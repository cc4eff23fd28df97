/*
 * Acts as a clickable checkbox: a left press while hovered darkens it, and on release that dark
 * grey turns back to lighter grey and, if still hovered, controllerPos is sent upward to
 * updateCheckbox.
 */
using UnityEngine;

public class checkboxMouse : MonoBehaviour {
	
	public int controllerPos;
	
	private bool over = false;
	
	void OnMouseEnter()
	{
		over = true;
	}
	
	void OnMouseExit()
	{
		over = false;
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
			if(over)
				guiTexture.color = new Color(0.25f,0.25f,0.25f,0.5f);
			
		if(Input.GetMouseButtonUp(0))
		{
			if(guiTexture.color == new Color(0.25f,0.25f,0.25f,0.5f))
				guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
				
			if(over)
				SendMessageUpwards("updateCheckbox", controllerPos, SendMessageOptions.DontRequireReceiver);	
		}
	}
}
