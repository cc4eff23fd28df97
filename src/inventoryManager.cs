using UnityEngine;
using System.Collections;

/// <summary>
/// The journal under the GUI: fifteen inventory slots (objects named slot1..slot15) and six assign
/// slots (assign1..assign6) holding an id and an amount each, saved as "slot"+n+"Id"+saveNum and
/// "assign"+n+"Amount"+saveNum and so on. Items are dragged from slot to slot with assign; powers
/// are dragged from powerSelect icons onto assign slots and have no amount. Ids index textures and
/// info for items and powers alike, as the item bar holds either; id 0 is an empty slot.
/// </summary>
public class inventoryManager : MonoBehaviour {
	public GUITexture[] slots;
	public GUITexture[] assigns;
	public GUITexture[] barSlots; // the item bar's six slots, shown with the assign slots' ids
	public GUITexture[] powers; // dark powers 1-5 then light powers 1-5, shown up to their ranks
	public GUITexture[] skills; // named by their keys: jumpPower, dashPower, razorPower, antlerPower
	public GUIText infoText;
	public Texture[] textures;
	public string[] info;
	public string[] skillInfo;
	private int[] slotId = new int[15];
	private int[] slotAmount = new int[15];
	private int[] assignId = new int[6];
	private int[] assignAmount = new int[6];
	private bool isOpen;
	private bool isLocked;
	private string held = ""; // the slot name being dragged, or "power"
	private int heldPower;
	private GameObject gui;
	private int saveNum;
	
	IEnumerator Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		gui = GameObject.Find("GUI");
		for(int i = 0; i < 15; i++) {
			slotId[i] = PlayerPrefs.GetInt("slot" + (i + 1) + "Id" + saveNum);
			slotAmount[i] = PlayerPrefs.GetInt("slot" + (i + 1) + "Amount" + saveNum);
		}
		for(int i = 0; i < 6; i++) {
			assignId[i] = PlayerPrefs.GetInt("assign" + (i + 1) + "Id" + saveNum);
			assignAmount[i] = PlayerPrefs.GetInt("assign" + (i + 1) + "Amount" + saveNum);
		}
		showJournal();
		// The item bar sets up its lists in its own Start, so it is filled a frame later.
		yield return null;
		updateSlots();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Tab) && !isLocked) {
			if(isOpen) {
				checkInventoryState();
				turnOffJournal();
			}
			else {
				// The game stands still while the journal is open, so the pause menu stays shut.
				isOpen = true;
				Time.timeScale = 0;
				showJournal();
				gui.BroadcastMessage("dropItemBar", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void LateUpdate () {
		// Letting go anywhere but over a slot puts the dragged item back.
		if(Input.GetMouseButtonUp(0)) held = "";
	}
	
	void showJournal () {
		foreach(GUIElement element in GetComponentsInChildren<GUIElement>()) element.enabled = isOpen;
		int darkRank = PlayerPrefs.GetInt("darkPowerRank" + saveNum);
		int lightRank = PlayerPrefs.GetInt("lightPowerRank" + saveNum);
		for(int i = 0; i < powers.Length; i++) powers[i].enabled = isOpen && (i < 5 ? i < darkRank : i - 5 < lightRank);
		updateSkills();
	}
	
	//shows the skills an elder taught
	public void updateSkills () {
		for(int i = 0; i < skills.Length; i++) skills[i].enabled = isOpen && PlayerPrefs.GetInt(skills[i].name + saveNum) == 1;
	}
	
	//shows the slots, saves them and hands the assign slots to the item bar
	void updateSlots () {
		for(int i = 0; i < 15; i++) {
			slots[i].texture = textures[slotId[i]];
			PlayerPrefs.SetInt("slot" + (i + 1) + "Id" + saveNum, slotId[i]);
			PlayerPrefs.SetInt("slot" + (i + 1) + "Amount" + saveNum, slotAmount[i]);
		}
		for(int i = 0; i < 6; i++) {
			assigns[i].texture = textures[assignId[i]];
			barSlots[i].texture = textures[assignId[i]];
			PlayerPrefs.SetInt("assign" + (i + 1) + "Id" + saveNum, assignId[i]);
			PlayerPrefs.SetInt("assign" + (i + 1) + "Amount" + saveNum, assignAmount[i]);
			gui.BroadcastMessage("updateSlotId", new Vector3(i, assignId[i], assignAmount[i]), SendMessageOptions.DontRequireReceiver);
		}
	}
	
	int number (string name) {
		return int.Parse(name.Substring(name.StartsWith("slot") ? 4 : 6)) - 1;
	}
	
	/// <summary>
	/// A picked-up item joins its stack on the bar or in the inventory, or else takes the first
	/// empty inventory slot; with none left it is lost.
	/// </summary>
	public void checkForExisting (int id) {
		for(int i = 0; i < 6; i++) {
			if(assignId[i] == id && assignAmount[i] > 0) {
				assignAmount[i]++;
				updateSlots();
				return;
			}
		}
		for(int i = 0; i < 15; i++) {
			if(slotId[i] == id) {
				slotAmount[i]++;
				updateSlots();
				return;
			}
		}
		for(int i = 0; i < 15; i++) {
			if(slotId[i] == 0) {
				slotId[i] = id;
				slotAmount[i] = 1;
				updateSlots();
				return;
			}
		}
	}
	
	public void lockInventory () {
		isLocked = true;
	}
	
	public void unlockInventory () {
		isLocked = false;
	}
	
	public void checkInventoryState () {
		held = "";
		updateSlots();
	}
	
	public void turnOffJournal () {
		isOpen = false;
		Time.timeScale = 1;
		showJournal();
		gui.BroadcastMessage("recoverItemBar", SendMessageOptions.DontRequireReceiver);
	}
	
	public void checkForInfo (string name) {
		if(name.StartsWith("slot"))
			infoText.text = info[slotId[number(name)]];
		else if(name.StartsWith("assign"))
			infoText.text = info[assignId[number(name)]];
		for(int i = 0; i < skills.Length; i++)
			if(skills[i].name == name) infoText.text = skillInfo[i];
	}
	
	public void checkPowerInfo (int id) {
		infoText.text = info[id];
	}
	
	public void takeAssign (string name) {
		if((name.StartsWith("slot") ? slotId : assignId)[number(name)] != 0) held = name;
	}
	
	public void takePower (int id) {
		held = "power";
		heldPower = id;
	}
	
	/// <summary>
	/// Swaps the dragged slot with the one let go over, and the bar selects an assign slot that got
	/// something. A power takes only an empty or power slot of the bar and never goes into the
	/// inventory.
	/// </summary>
	public void setAssign (string name) {
		int to = number(name);
		if(held == "power" && name.StartsWith("assign") && assignAmount[to] == 0) {
			assignId[to] = heldPower;
			gui.BroadcastMessage("switchAssign", "slot" + (to + 1), SendMessageOptions.DontRequireReceiver);
		}
		if(held.StartsWith("slot") || held.StartsWith("assign")) {
			int from = number(held);
			int[] fromId = held.StartsWith("slot") ? slotId : assignId;
			int[] fromAmount = held.StartsWith("slot") ? slotAmount : assignAmount;
			int[] toId = name.StartsWith("slot") ? slotId : assignId;
			int[] toAmount = name.StartsWith("slot") ? slotAmount : assignAmount;
			bool powerToInventory = (name.StartsWith("slot") && fromAmount[from] == 0) || (held.StartsWith("slot") && toId[to] != 0 && toAmount[to] == 0);
			if(!powerToInventory) {
				int id = toId[to];
				int amount = toAmount[to];
				toId[to] = fromId[from];
				toAmount[to] = fromAmount[from];
				fromId[from] = id;
				fromAmount[from] = amount;
				if(name.StartsWith("assign")) gui.BroadcastMessage("switchAssign", "slot" + (to + 1), SendMessageOptions.DontRequireReceiver);
			}
		}
		held = "";
		updateSlots();
	}
	
	//one item of a bar slot (1-6) is used up; an emptied slot is empty
	public void useAssign (int slot) {
		if(--assignAmount[slot - 1] == 0) assignId[slot - 1] = 0;
		updateSlots();
	}
	
	//a power dragged from the bar and let go over the powers leaves the bar
	public void removePower (string name) {
		if(held.StartsWith("assign") && assignAmount[number(held)] == 0) assignId[number(held)] = 0;
		held = "";
		updateSlots();
	}
}
