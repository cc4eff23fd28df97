/*
 * Counts up time and, past lifeTime, either deactivates the object or destroys it when
 * completeDestroy is set.
 */
using UnityEngine;

[System.Serializable]
public class objectLife : MonoBehaviour {
	
	public float lifeTime = 8;
	public bool completeDestroy;
	
	private float counter;
	
	public virtual void Update () {
		counter += Time.deltaTime;
		
		if(counter > lifeTime) {
			if(completeDestroy == false) {
				// The reset gives a reactivated object a full lifeTime again.
				counter = 0;
				transform.gameObject.SetActive(false);
			} else {
				Destroy(gameObject);
			}
		}
	}
}
