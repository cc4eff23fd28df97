/*
 * Handles the mouse for one pause-menu texture. Pressing over it darkens it, and releasing over it
 * asks the pause manager up the hierarchy to resume, load the menu or quit, as set by the flags.
 */
using UnityEngine;

public class pauseButtons : MonoBehaviour {
	
	public bool isResume;
	public bool isMenu;
	public bool isQuit;
	
	bool over;
	
	void OnMouseEnter(){
      	      over = true;
   	}
   		
	void OnMouseExit(){
        over = false;
    }
   	
   	void Update () {
   		if(Input.GetMouseButtonDown(0) && over)
   			guiTexture.color = new Vector4(.25f,.25f,.25f,.5f);
   		
   		// Any release resets the color, even when the pointer is off the button.
   		if(Input.GetMouseButtonUp(0)){
   			guiTexture.color = new Vector4(.5f,.5f,.5f,.5f);
   			if(over){
   				if(isResume)
	   				SendMessageUpwards("resumeGame", SendMessageOptions.DontRequireReceiver);
	   			if(isMenu)
	   				SendMessageUpwards("loadMenu", SendMessageOptions.DontRequireReceiver);
	   			if(isQuit)
	   				SendMessageUpwards("quitGame", SendMessageOptions.DontRequireReceiver);
	   		}
   		}			
   	}
}
