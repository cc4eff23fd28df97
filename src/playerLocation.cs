/*
 * Places the player at a saved position for the current save slot on start, then every tenth of a
 * second raycasts down and, when the object hit has a parent, sends checkId to that parent and
 * stores the position as playerX and playerY.
 */
using UnityEngine;

public class playerLocation : MonoBehaviour {
	private GameObject generator;
	private GameObject terrain;
	private RaycastHit hit;
	private float counter = 0.0f;
	private bool isDead = false;
	private int saveNum = 0;
	
	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		generator = GameObject.Find("Generators/MainTerrain");
		terrain = GameObject.Find("Terrain");
		int gameMode = PlayerPrefs.GetInt("gameMode" + saveNum);
		float savedX = 0.0f;
		float savedY = 0.0f;
		// In game mode 1 the saveX and saveY pair is read, otherwise the last stored playerX and
		// playerY.
		if(gameMode == 1) {
			savedX = PlayerPrefs.GetFloat("saveX" + saveNum);
			savedY = PlayerPrefs.GetFloat("saveY" + saveNum);	
		}
		else {
			savedX = PlayerPrefs.GetFloat("playerX" + saveNum);
			savedY = PlayerPrefs.GetFloat("playerY" + saveNum);
		}
		// An X of zero is treated as no saved position, so the scene position stays; otherwise the
		// player appears one unit above the saved Y.
		if(savedX != 0) {
			transform.position = new Vector3(savedX, savedY + 1, 0.5f);
		}
	}
	
	void Update() {
		counter += Time.deltaTime;
		
		if(counter > 0.1f && isDead == false	) {
			if(Physics.Raycast(transform.position, -transform.up, out hit)) {
				if(hit.transform.parent != null) {
					hit.transform.parent.SendMessage("checkId", SendMessageOptions.DontRequireReceiver);
				
				
					PlayerPrefs.SetFloat("playerX" + saveNum, transform.position.x);
					PlayerPrefs.SetFloat("playerY" + saveNum, transform.position.y);
				}
			}
			counter = 0;
		}
	}
	
	/// <summary>
	/// Stops all further position saving.
	/// </summary>
	void died() {
		isDead = true;
		enabled = false;
	}
}
