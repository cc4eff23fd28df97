using UnityEngine;

public class skunkcabbage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Anything entering the trigger is told to flee; receivers without the handler are skipped.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		other.BroadcastMessage("scaredAway", SendMessageOptions.DontRequireReceiver);
	}
}
