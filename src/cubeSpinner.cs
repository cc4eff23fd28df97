/*
 * Gives the object a random starting y and z rotation, then spins it about both axes at randomly
 * chosen speeds in degrees per second.
 */
using UnityEngine;

public class cubeSpinner : MonoBehaviour {
	private float ySpeed;
	private float zSpeed;
	
	void Start () {
		transform.eulerAngles = new Vector3(0, Random.Range(-180, 0), Random.Range(-180, 0));
		ySpeed = Random.Range(80f, 120f);
		zSpeed = Random.Range(40f, 80f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.eulerAngles = transform.eulerAngles
			+ new Vector3(0, ySpeed * Time.deltaTime, zSpeed * Time.deltaTime);
	}
}
