using UnityEngine;

/// <summary>
/// Keeps this object at the gameplay camera's X and Y while leaving its own Z.
/// </summary>
public class cameraFollow : MonoBehaviour {
	private GameObject cam;
	// Use this for initialization
	void Start () {
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
	}
	
	// Update is called once per frame
	void Update () {
		// Does nothing if the camera was not found at start.
		if(cam != null) {
			Vector3 pos = transform.position;
			pos.x = cam.transform.position.x;
			transform.position = pos;
			pos = transform.position;
			pos.y = cam.transform.position.y;
			transform.position = pos;
		}
	}
}
