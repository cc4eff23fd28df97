/*
 * Sinks the object by growthPoint and shrinks it to minSize at Start, then each frame lerps its
 * uniform scale toward maxSize. goTime rises by deltaTime*growthSpeed/60.
 */
using UnityEngine;

[System.Serializable]
public class growingToadstool : MonoBehaviour {
	
	// Public
	public float minSize = 0.1f;
	public float maxSize = 2;
	public float growthPoint = -2.75f;
	public float growthSpeed = 2;
	
	// Private
	private float goTime;
	private GameObject targetPlatform;
	
	private float waveTime = 1;
	
	public virtual void Start () {
		Vector3 pos = transform.position;
		pos.y = pos.y + growthPoint;
		transform.position = pos;
		transform.localScale = new Vector3(minSize, minSize, minSize);
	}
	
	public virtual void Update () {
		goTime += Time.deltaTime / (60/growthSpeed);
		// Lerp starts from the current scale each frame, so growth eases in faster than linear;
		// with growthSpeed 4, goTime hits 1 after 15 seconds and scale equals maxSize.
		transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(maxSize, maxSize, maxSize), goTime);
		
		if(targetPlatform != null) {
			Vector3 platformPos = targetPlatform.transform.position;
			platformPos.y = (transform.position.y + transform.localScale.y) - 1;
			targetPlatform.transform.position = platformPos;
		}
	}
}
