/*
 * Lets one save slot be picked with the mouse. Its name sets slotNum as in saveInfoManager, a
 * press darkens it, and a release over it broadcasts choseSlot with that number to the menu object
 * and its children.
 */
using UnityEngine;

public class saveSlotMouse : MonoBehaviour {
	public GameObject menu;
	
	bool over;
	int slotNum;
	
	void Start(){
		if(transform.name == "Save 1")
			slotNum = 1;
		if(transform.name == "Save 2")
			slotNum = 2;
		if(transform.name == "Save 3")
			slotNum = 3;
	}
	
	void OnMouseEnter(){
      	      over = true;
   	}
   		
	void OnMouseExit(){
        over = false;
    }
    
    void OnMouseDown(){
    	guiTexture.color = new Vector4(.25f,.25f,.25f,.5f);
    }
   	
   	void Update () {
   		if(Input.GetMouseButtonUp(0)){
   			guiTexture.color = new Vector4(.5f,.5f,.5f,.5f);
   			if(over)
   				menu.BroadcastMessage("choseSlot", slotNum, SendMessageOptions.DontRequireReceiver);
   		}			
   	}
}
