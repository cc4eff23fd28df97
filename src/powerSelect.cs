/*
 * Reports mouse activity on one power icon by id to a handler up the hierarchy. Hovering in or out
 * and clicking send checkPowerInfo, a press while over sends takePower, and a release while over
 * sends removePower.
 */
using UnityEngine;

public class powerSelect : MonoBehaviour {
	public int id;
	
	bool over;
	
	void OnMouseEnter(){
      	      over = true;
   	      SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
   	}
   		
	void OnMouseExit(){
        over = false;
        SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
    }
    
    void OnMouseDown(){
    	SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
    }
   	
   	void Update () {
   		if(Input.GetMouseButtonDown(0) && over){
   			SendMessageUpwards("takePower", id, SendMessageOptions.DontRequireReceiver);
   			SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
   		}
   		if(Input.GetMouseButtonUp(0) && over)
   			SendMessageUpwards("removePower", gameObject.name, SendMessageOptions.DontRequireReceiver);
   	}
}
