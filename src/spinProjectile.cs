/*
 * Turns the object about z at speed degrees per second; the default 90 makes one full turn every
 * four seconds.
 */
using UnityEngine;

[System.Serializable]
public class spinProjectile : MonoBehaviour {
	
	public float speed = 90;
	
	public virtual void Update () {
		Vector3 angles = transform.eulerAngles;
		angles.z += speed * Time.deltaTime;
		transform.eulerAngles = angles;
	}
}
