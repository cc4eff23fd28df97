/*
 * Every three seconds casts a ray downward and destroys the object if it hits nothing.
 */
using UnityEngine;

public class checkForDestroy : MonoBehaviour {
	private float counter = 0.0f;
	private RaycastHit hit;
	void Update() {
		counter += Time.deltaTime;
		if (counter > 3) {
			counter = 0;
			if (!Physics.Raycast(transform.position, -transform.up, out hit)) {
				Destroy(gameObject);
			}
		}
	}
}
