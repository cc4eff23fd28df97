/*
 * lightFire enables the fire object and sets the capsule collider's height to eleven.
 */
using UnityEngine;

public class urnFire : MonoBehaviour {
	public GameObject fire;
	private CapsuleCollider capCol;
	
	void Start () {
		capCol = (CapsuleCollider)gameObject.GetComponent(typeof(CapsuleCollider));
	}
	
	public void lightFire () {
		fire.SetActive(true);
		capCol.height = 11;
	}
}
