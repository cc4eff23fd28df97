using UnityEngine;

[System.Serializable]
public class findEnemy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Enemy") {
			// Reports enemies entering this trigger to parent objects.
			SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
