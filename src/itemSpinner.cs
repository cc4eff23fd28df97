using UnityEngine;

/// <summary>
/// Spins an item about its vertical axis at half a turn per second.
/// </summary>
public class itemSpinner : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// A random start angle keeps neighbouring items out of step.
		int randNumber = Random.Range(0, 180);
		Vector3 angles = transform.eulerAngles;
		angles.y = randNumber;
		transform.eulerAngles = angles;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 angles = transform.eulerAngles;
		angles.y = transform.eulerAngles.y + (Time.deltaTime * 180);
		transform.eulerAngles = angles;
	}
}
