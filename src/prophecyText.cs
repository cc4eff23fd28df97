/*
 * Fills this object's GUIText with a fixed multi-line prophecy, then scrolls it upward for the
 * rest of the scene.
 */
using UnityEngine;

public class prophecyText : MonoBehaviour {
	void Start () {
		// Double newlines leave a blank line between verses, and single newlines wrap the long
		// ones.
		guiText.text = "Under clouded stars, a tragic event will take place.\n\n"
					+ "A human is transformed into one of our own race.\n\n"
					+ "An old man he will seek, whom will guide him to skill.\n\n"
					+ "A mother with children that have fallen ill.\n\n"
					+ "Her suffering shall repair with ghostly relations.\n\n"
					+ "Through the darkened moors he will tramp.\n\n"
					+ "To bring the people their salvation.\n\n"
					+ "The Elders will warn of an armored monstrosity.\n\n"
					+ "He must prepare for that day of ferocity.\n\n"
					+ "The Sister of magic, alone in her cave.\n\n"
					+ "Will unlock an entrance hidden in shade.\n\n"
					+ "The foulest of odors will be dispelled and\n"
					+ "gifts will be given.\n\n"
					+ "A contraption under the dark waters will then be risen.\n\n"
					+ "The helpless will be led to safety in the snows\n"
					+ "as the strength is given.\n\n"
					+ "And the winged one will deliver the transhuman to\n"
					+ "his fate under the stars.\n\n"
					+ "The old world will become new and the\n"
					+ "light of the sun shall shine upon the Elders\n"
					+ "granting them a renewed life spirit.\n\n"
					+ "The chosen one will rise.\n\n";
					
	}
	
	void Update(){
		Vector3 pos = transform.position;
		// GUIText positions are in screen-relative units, so the text rises one full screen height
		// every 14 seconds. deltaTime follows Time.timeScale, so the scroll halts when time is
		// stopped.
		pos.y += Time.deltaTime/14;
		transform.position = pos;
	}
}
