/*
 * Destroys this object at start when growthLimit exceeds the stored deerType for this save, so a
 * limit of 3 with progress 2 removes it.
 */
using UnityEngine;

[System.Serializable]
public class enemyLimiter : MonoBehaviour {
	public int growthLimit;
	private int saveNum;
	

	// Use this for initialization
	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");	
		int progress = PlayerPrefs.GetInt("deerType" + saveNum);
		if (growthLimit > progress) {
			Destroy(gameObject);
		}
	}
}
