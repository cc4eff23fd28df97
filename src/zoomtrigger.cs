/*
 * Asks the gameplay camera to zoom while an object tagged "Player" is inside the trigger, and
 * cancels the zoom when it leaves.
 */
using UnityEngine;

[System.Serializable]
public class zoomtrigger : MonoBehaviour
{
	public float zoomAmount = 2;
	public float xOffset;
	public float yOffset;
	private GameObject cam;
	void Start()
	{
	cam = GameObject.Find("001 - Camera/Gameplay Camera");
	}
	
	void Update()
	{
	
	}
	void OnTriggerEnter(Collider other)
	{
	if (other.tag == "Player")
	{
	// The offsets and zoom amount go in one Vector3 as x, y and z.
	cam.SendMessage("zoomOut",new Vector3(xOffset,yOffset,zoomAmount),SendMessageOptions.DontRequireReceiver);
	}
	}
	void OnTriggerExit(Collider other)
	{
	if (other.tag == "Player")
	{
	cam.SendMessage("cancelZoom",SendMessageOptions.DontRequireReceiver);
	}
	}
}
