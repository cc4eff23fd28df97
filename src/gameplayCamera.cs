using UnityEngine;

/// <summary>
/// The gameplay camera: follows the x and y of the target the player's controls send (getTarget),
/// keeping its own distance in z, and while a zoom trigger asks (zoomOut) moves by its x and y
/// offsets and stands zoom amount times as far back.
/// </summary>
[System.Serializable]
public class gameplayCamera : MonoBehaviour {
	
	public float followSpeed = 5; //how fast the camera closes on its goal, per second
	
	private Transform target;
	private Vector3 zoom; //x offset, y offset, zoom amount
	private bool isZoomed;
	private float origZ;
	
	public virtual void Start () {
		origZ = transform.position.z;
	}
	
	// Late, so the camera follows where the target moved this frame; camerashake's jitter stays
	// until the camera closes on its goal again.
	public virtual void LateUpdate () {
		if(target != null) {
			Vector3 goal = new Vector3(target.position.x, target.position.y, origZ);
			
			if(isZoomed) {
				goal += new Vector3(zoom.x, zoom.y, origZ * (zoom.z - 1));
			}
			
			transform.position = Vector3.Lerp(transform.position, goal, Time.deltaTime * followSpeed);
		}
	}
	
	public virtual void getTarget (Transform theTarget) {
		target = theTarget;
	}
	
	public virtual void zoomOut (Vector3 amount) {
		zoom = amount;
		isZoomed = true;
	}
	
	public virtual void cancelZoom () {
		isZoomed = false;
	}
}
