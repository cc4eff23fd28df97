/*
 * Positions a background layer against the gameplay camera. Each frame it can drift in x by
 * scrollSpeed. It sets y to the camera's y (or two thirds of it when lockY is off) plus its
 * starting height. Without lockX it wraps x by 800 once it strays over 400 from the camera, or
 * from the origin when no camera is found; with lockX and a camera it copies the camera's x.
 */
using UnityEngine;

[System.Serializable]
public class parallax : MonoBehaviour {
	
	public bool canScroll;
	public bool lockX;
	public bool lockY = true;
	
	public float scrollSpeed = -0.5f;
	
	private GameObject target;
	
	private float origY;
	
	public virtual void Start () {
		target = GameObject.Find("001 - Camera/Gameplay Camera");
		
		origY = transform.position.y;
	}
	
	public virtual void Update () {
		Vector3 pos;
		
		if(canScroll == true) {
			pos = transform.position;
			pos.x += scrollSpeed * Time.deltaTime;
			transform.position = pos;
		}
		
		if(target != null) {
			if(lockY == false) {
				pos = transform.position;
				// With the camera at y 15 the layer sits at origY + 10, moving at two thirds the
				// camera's speed.
				pos.y = (target.transform.position.y / 1.5f) + origY;
				transform.position = pos;
			} else {
				pos = transform.position;
				pos.y = target.transform.position.y + origY;
				transform.position = pos;
			}
		}
		
		if(lockX == false) {
			if(target != null) {
				// A layer 401 units left of the camera jumps 800 right to sit 399 ahead, so it
				// stays within 400 of the camera.
				if((transform.position.x - target.transform.position.x) < -400) {
					pos = transform.position;
					pos.x = pos.x + 800;
					transform.position = pos;
				}
				if((transform.position.x - target.transform.position.x) > 400) {
					pos = transform.position;
					pos.x = pos.x - 800;
					transform.position = pos;
				}
			} else {
				// With no camera found, the same wrap is measured from world x 0.
				if(transform.position.x < -400) {
					pos = transform.position;
					pos.x = pos.x + 800;
					transform.position = pos;
				}
				if(transform.position.x > 400) {
					pos = transform.position;
					pos.x = pos.x - 800;
					transform.position = pos;
				}
			}
		} else if(target != null) {
			pos = transform.position;
			// With lockX the layer follows the camera's x; with no camera it keeps its x.
			pos.x = target.transform.position.x;
			transform.position = pos;
		}
	}
}
