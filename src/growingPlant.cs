/*
 * Sinks an object by growthPoint, then grows it from minSize toward maxSize, carrying an optional
 * spawned platform on its top. Start spawns the platform 2 units below, jitters z, then raycasts
 * downward; with nothing below, both plant and platform are destroyed. Update raises goTime, lerps
 * the scale and moves the platform to the plant's top minus 1.
 */
using UnityEngine;

[System.Serializable]
public class growingPlant : MonoBehaviour {
	
	// Public
	public float minSize = 0.1f;
	public float maxSize = 2;
	public float growthPoint = -2.75f;
	public float growthSpeed = 2;
	public GameObject platform;
	
	// Private
	private float goTime;
	private GameObject targetPlatform;
	private RaycastHit hit;
	
	public virtual void Start () {
		Vector3 pos = transform.position;
		pos.y = pos.y + growthPoint;
		transform.position = pos;
		transform.localScale = new Vector3(minSize, minSize, minSize);
		
		if(platform != null) {
			targetPlatform = (GameObject)Instantiate(platform, transform.position - new Vector3(0,2,0), Quaternion.Euler(0,0,0));
		}
		
		pos = transform.position;
		pos.z = Random.Range(-0.05f, 0.05f);
		transform.position = pos;
		
		if(!Physics.Raycast(transform.position, -transform.up, out hit)) {
			if(targetPlatform != null) {
				Destroy(targetPlatform);
			}
			Destroy(gameObject);
		}
	}
	
	public virtual void Update () {
		// goTime rises by deltaTime*growthSpeed/60, so growthSpeed 2 reaches 1 after 30 seconds,
		// where Lerp lands exactly on maxSize; growthSpeed 0 divides to infinity and the plant
		// never grows.
		goTime += Time.deltaTime / (60/growthSpeed);
		transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(maxSize, maxSize, maxSize), goTime);
		
		if(targetPlatform != null) {
			Vector3 platformPos = targetPlatform.transform.position;
			// A plant at y 0 with scale 2 puts the platform at y 1.
			platformPos.y = (transform.position.y + transform.localScale.y) - 1;
			targetPlatform.transform.position = platformPos;
		}
	}
}
