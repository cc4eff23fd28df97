/*
 * On start, sends tutorialType and delay, packed into a Vector2, to the tutorialBox object if it
 * exists.
 */
using UnityEngine;

public class sendTutorial : MonoBehaviour {
	public int tutorialType;
	public float delay;
	
	void Start () {
		GameObject box = GameObject.Find("tutorialBox");
		if(box != null)
			box.SendMessage("setTutorial", new Vector2(tutorialType, delay), SendMessageOptions.DontRequireReceiver);
	}
}
