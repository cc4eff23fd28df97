using UnityEngine;

/// <summary>
/// Sets the credits once at start; Update is empty.
/// </summary>
public class creditsText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		guiText.text = "Programming: Sam Rivera\n" +
		"Design and Art: Jordan Blake\n" +
		"Art: Casey Lund\n" +
		"Music: Riley Hart\n" +
		"Animation: Morgan Vale\n" +
		"Animation: Drew Patton\n" +
		"Happy Janitor: Quinn Ashby\n\n" +
		"Special thanks to our families and\n" +
		"our fans for making this game possible!";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
