/*
 * Once node is null or destroyed, fades this renderer's material alpha by half per second and
 * destroys the object when it becomes transparent.
 */
using UnityEngine;

public class meltIce : MonoBehaviour {
	public GameObject node;
	
	private bool isMelting;
	
	void Start () {}
	
	void Update () {
		if(node == null && isMelting == false) isMelting = true;
		
		if(isMelting) {
			Color tempColor = renderer.material.color;
			tempColor.a = renderer.material.color.a - Time.deltaTime / 2;
			renderer.material.color = tempColor;
			
			if(renderer.material.color.a <= 0) Destroy(gameObject);
		}
	}
}
