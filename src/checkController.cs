using UnityEngine;

/// <summary>
/// Switches the stored input mode between keyboard and controller from the latest input.
/// </summary>
public class checkController : MonoBehaviour {
	private int usingController;
	// Use this for initialization
	void Start () {
		usingController = PlayerPrefs.GetInt("usingController");
	}
	
	void Update() {
		if(Input.GetButtonUp("key1left") || Input.GetButtonUp("key1right")) {
			// The flag read at start follows each write, so the stored value changes only on a
			// mode switch.
			if(usingController == 1) {
				PlayerPrefs.SetInt("usingController", 0);
				usingController = 0;
			}
		}
		// A 0.25 dead zone keeps stick drift from counting as controller use.
		if(Input.GetAxis ("p1horizontal") > 0.25f || Input.GetAxis("p1horizontal") < -0.25f) {
			if(usingController == 0) {
				PlayerPrefs.SetInt("usingController", 1);
				usingController = 1;
			}
		}
	}
}
