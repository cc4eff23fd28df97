/*
 * After loadDeer or loadHuman, raises this GUI texture's alpha by a fifth per second. Once alpha
 * reaches half, it loads mainLevel for deer or endgrave for human.
 */
using UnityEngine;

public class chooseFader : MonoBehaviour {
	private bool choseDeer;
	private bool choseHuman;
	
	private bool fade;
	
	void Update () {
		if(fade) {
			Color tempColor = guiTexture.color;
			tempColor.a = guiTexture.color.a + Time.deltaTime / 5;
			guiTexture.color = tempColor;
			
			if(guiTexture.color.a >= 0.5f) {
				fade = false;
				
				if(choseDeer) Application.LoadLevel("mainLevel");
				if(choseHuman) Application.LoadLevel("endgrave");
			}
		}
	}
	
	public void loadDeer() {
		choseDeer = true;
		fade = true;
	}
	
	public void loadHuman() {
		choseHuman = true;
		fade = true;
	}
}
