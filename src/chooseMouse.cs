/*
 * Gives the mouse a way to make the choice: releasing the button over this element sends choseDeer
 * or choseHuman upward, depending on its flags. Its texture turns transparent after eight seconds.
 */
using UnityEngine;
using System.Collections;

public class chooseMouse : MonoBehaviour {
	public bool chooseDeer;
	public bool chooseHuman;
	
	private bool over;
	
	IEnumerator Start () {
		yield return new WaitForSeconds(8.0f);
		
		Color tempColor = guiTexture.color;
		tempColor.a = 0;
		guiTexture.color = tempColor;
	}
	
	void OnMouseEnter () {
		over = true;
	}
	
	void OnMouseExit() {
		over = false;
	}
	
	void Update () {
		if(Input.GetMouseButtonUp(0) && over) {
			if(chooseDeer) gameObject.SendMessageUpwards("choseDeer", SendMessageOptions.DontRequireReceiver);
			if(chooseHuman) gameObject.SendMessageUpwards("choseHuman", SendMessageOptions.DontRequireReceiver);
		}
	}
}
