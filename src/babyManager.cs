using UnityEngine;

public class babyManager : MonoBehaviour {
	public GameObject baby1;
	public GameObject baby2;
	public GameObject baby3;
	public GameObject waterBlocker1;
	public GameObject waterBlocker2;
	public GameObject eagleBoss;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Destroyed objects compare equal to null, so this fires once all three babies are gone.
		if(baby1 == null && baby2 == null && baby3 == null) {
			// tell the boss that the babies are gone
			eagleBoss.BroadcastMessage("babiesDied", SendMessageOptions.DontRequireReceiver);
			
			// close the path we came in
			Destroy(waterBlocker1);
			Destroy(waterBlocker2);
			
			// Destroying the manager keeps this from repeating every frame.
			Destroy(gameObject);
		}
	}
}
