/*
 * Resets the current slot's reincarnation type to zero, then immediately loads mainLevel.
 */
using UnityEngine;

public class returnDeerLoader : MonoBehaviour {
	private int saveNum;
	
	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		PlayerPrefs.SetInt("reincarnationType" + saveNum, 0);
		Application.LoadLevel("mainLevel");
	}
}
