/*
 * Drives a six-slot item bar. Number keys, bumper or bar buttons and switchAssign move a selector
 * texture onto the chosen slot, and every change calls resetBar to raise the bar again. Other
 * components fill the slots through updateSlotId. The power button sends the selected slot's item
 * id to the player as a checkAssignType message. After three seconds without a change the bar
 * slides down, and playerIsToad, dropItemBar and recoverItemBar toggle flags that block power use
 * or bumper navigation.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class gameplaySelector : MonoBehaviour {

public GUITexture selector;
public GUITexture[] slots;
public GUIText[] amounts;
public GUITexture mobilePowerButton;
/// <summary>
/// Slot numbers run from 1 to 6, so the slots and slotId indexes are assignSlot-1.
/// </summary>
private int assignSlot = 1;
private float counter = 0;
private float goTime = 0;
/// <summary>
/// Created in Start with six zero entries, indexes 0 to 5, one per slot; updateSlotId writes into
/// them, so Start must have run first.
/// </summary>
private Array slotId;
private Array slotAmount;
private GameObject player;
private int reincarnationType;
private bool canUsePower = true;
private bool mobilePositionState = true;
private int saveNum;

	public void  Start (){
	// Picks which save's key is read, e.g. saveNum 2 reads "reincarnationType2".
	saveNum=PlayerPrefs.GetInt("saveNum");
	slotId=new Array();
	slotId.Add(0,0,0,0,0,0);
	slotAmount=new Array();
	slotAmount.Add(0,0,0,0,0,0);
	player=GameObject.Find ("Player");
	reincarnationType=PlayerPrefs.GetInt("reincarnationType"+saveNum);
	}

	public void  Update (){
	float slotX;
	Vector3 vec;
	// Power only fires at normal time scale; the slot selection below sits outside this check and
	// still responds while paused.
	if(Time.timeScale==1){
		// Sends (slot number, item id), e.g. slot 3 holding item 7 gives (3,7); a missing receiver
		// is allowed.
		if(Input.GetButtonDown("key1power") || Input.GetButtonDown("p1power"))
			if(reincarnationType==0 && canUsePower)
				player.BroadcastMessage("checkAssignType",new Vector2(assignSlot,System.Convert.ToSingle(slotId[assignSlot-1])),SendMessageOptions.DontRequireReceiver);
		}
	// Each digit key repeats the same steps: copy that slot's x onto the selector, keep its y and
	// z, then reset the bar.
	if(Input.GetKeyDown("1")){
		assignSlot=1;
		slotX=slots[0].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
	if(Input.GetKeyDown("2")){
		assignSlot=2;
		slotX=slots[1].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
	if(Input.GetKeyDown("3")){
		assignSlot=3;
		slotX=slots[2].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
	if(Input.GetKeyDown("4")){
		assignSlot=4;
		slotX=slots[3].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
	if(Input.GetKeyDown("5")){
		assignSlot=5;
		slotX=slots[4].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
	if(Input.GetKeyDown("6")){
		assignSlot=6;
		slotX=slots[5].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
	
	// Cleared by dropItemBar, this disables only the bumper and bar buttons; digit keys still
	// work.
	if(mobilePositionState){
		if(Input.GetButtonDown("p1leftbumper") || Input.GetButtonDown("key1barleft")){
			// Stops at slot 1, but resetBar still runs, so a press at the edge still raises the
			// bar.
			if(assignSlot>1){
				assignSlot-=1;
				slotX=slots[assignSlot-1].transform.position.x;
				vec=selector.transform.position;
				vec.x=slotX;
				selector.transform.position=vec;
			}
			resetBar();
		}
		if(Input.GetButtonDown("p1rightbumper") || Input.GetButtonDown("key1barright")){
			if(assignSlot<6){
				assignSlot+=1;
				slotX=slots[assignSlot-1].transform.position.x;
				vec=selector.transform.position;
				vec.x=slotX;
				selector.transform.position=vec;
			}
			resetBar();
		}
	}
	
	// counter is the time since the last resetBar. After 3 seconds goTime grows and is used as the
	// Lerp factor from the current y toward -0.1. Because the start point is re-read each frame,
	// the bar eases down and reaches -0.1 once goTime hits 1, about a second after the delay.
	counter+=Time.deltaTime;
	if(counter>3){	
		goTime+=Time.deltaTime;
		var barY=Mathf.Lerp(this.transform.position.y,-.1f,goTime);
		var vector=this.transform.position;
		vector.y=barY;
		this.transform.position=vector;
	}
	// Mirrors the selected slot's texture onto the mobile power button.
	mobilePowerButton.texture=slots[assignSlot-1].texture;
}

	/// <summary>
	/// Puts the bar at y 0.045 and zeroes both timers, so the slide restarts 3 seconds later.
	/// </summary>
	public void  resetBar (){
	var vector=this.transform.position;
	vector.y=.045f;
	this.transform.position=vector;
	counter=0;
	goTime=0;
}

	/// <summary>
	/// param.x is a 0-based index, unlike assignSlot. For example, (2,5,3) stores item 5 in the
	/// third slot and shows "3". The count text is cleared when the amount is 1 or less.
	/// </summary>
	public void  updateSlotId ( Vector3 param )
{
	//x=slot_id, y=item_id, z=amount
	slotId[(int)param.x]=param.y;
	slotAmount[(int)param.x]=param.z;
	if(param.z > 1)
		amounts[(int)param.x].guiText.text=slotAmount[(int)param.x].ToString();
	else
		amounts[(int)param.x].guiText.text=null;
}
	/// <summary>
	/// Only "slot1" to "slot6" act; any other name leaves the selection unchanged.
	/// </summary>
	public void  switchAssign ( string name  )
{
	float slotX;
	Vector3 vec;
	if(name=="slot1"){
		assignSlot=1;
		slotX=slots[0].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
	if(name=="slot2"){
		assignSlot=2;
		slotX=slots[1].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
	if(name=="slot3"){
		assignSlot=3;
		slotX=slots[2].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
	if(name=="slot4"){
		assignSlot=4;
		slotX=slots[3].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
	if(name=="slot5"){
		assignSlot=5;
		slotX=slots[4].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
	if(name=="slot6"){
		assignSlot=6;
		slotX=slots[5].transform.position.x;
		vec=selector.transform.position;
		vec.x=slotX;
		selector.transform.position=vec;
		resetBar();
	}
}

	/// <summary>
	/// Blocks the power button for 10 seconds; it runs only when started as a coroutine.
	/// </summary>
	public IEnumerator  playerIsToad (){
	canUsePower=false;
	yield return new WaitForSeconds (10);
	canUsePower=true;
}

	/// <summary>
	/// This and recoverItemBar only toggle bumper navigation.
	/// </summary>
	public void  dropItemBar (){
	mobilePositionState=false;
}

	public void  recoverItemBar (){
	mobilePositionState=true;
}


}
