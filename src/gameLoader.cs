using UnityEngine;

/// <summary>
/// Bootstrap scene that goes straight to the main menu.
/// </summary>
public class gameLoader : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Application.LoadLevel("mainMenu");
	}
}
