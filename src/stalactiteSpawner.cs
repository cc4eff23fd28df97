/*
 * Keeps one stalactite at this spot: it spawns one rotated 180 degrees at start, then a
 * replacement 3 seconds after the current one is destroyed.
 */
using UnityEngine;

public class stalactiteSpawner : MonoBehaviour {
	public GameObject stalactite;
	private GameObject spawned;
	private float counter;
	void Start () {
		spawned = (GameObject)Instantiate(stalactite,transform.position,Quaternion.Euler(0,0,180));
	}

	void Update () {
		if (spawned == null) {
			counter = counter+Time.deltaTime;
			if (counter > 3) {
				spawned = (GameObject)Instantiate(stalactite,transform.position,Quaternion.Euler(0,0,180));
				counter = 0;
			}
		}
	}
}
