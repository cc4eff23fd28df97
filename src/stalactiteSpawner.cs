using UnityEngine;

public class stalactiteSpawner : MonoBehaviour {
	public GameObject stalactite;
	private GameObject obj;
	private float counter;
	void Start () {
		GameObject obj = (GameObject)Instantiate(stalactite,transform.position,Quaternion.Euler(0,0,180));
		this.obj = obj;
	}

	void Update () {
		// Once the stalactite is destroyed, a new one spawns here after 3 seconds, rotated 180
		// degrees about z.
		if (obj == null) {
			counter = counter+Time.deltaTime;
			if (counter > 3) {
				GameObject spawned = (GameObject)Instantiate(stalactite,transform.position,Quaternion.Euler(0,0,180));
				this.obj = spawned;
				counter = 0;
			}
		}
	}
}
