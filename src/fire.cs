/*
 * Shrinks a fire to nothing once a rain trigger touches it, then adds 0.25 light karma and
 * destroys it; every five seconds, a downward ray that hits nothing also destroys it.
 */
using UnityEngine;

[System.Serializable]
public class fire : MonoBehaviour
{
	private bool isDousing;
	private Vector3 origScale;
	private float goTime;
	private float raycastCounter;
	private RaycastHit hit;
	public void Start()
	{
		origScale = transform.localScale;
	}

	public void OnTriggerEnter(Collider other)
	{
		if ((other.tag == "rain"))
		{
			isDousing = true;
		}
	}

	public void Update()
	{
		if ((isDousing))
		{
			// goTime gains 0.5 per second, so the scale reaches zero after two seconds.
			goTime += (Time.deltaTime / 2);
			transform.localScale = Vector3.Lerp(origScale, new Vector3(0, 0, 0), goTime);
		}
		if ((goTime > 1f))
		{
			GameObject gui;
			gui = GameObject.Find("GUI");
			gui.BroadcastMessage("addLightKarma", 0.25f, SendMessageOptions.DontRequireReceiver);
			Destroy(this.gameObject);
		}
		raycastCounter += Time.deltaTime;
		if ((raycastCounter > 5f))
		{
			raycastCounter = 0;
			if (Physics.Raycast(transform.position, -transform.up, out hit))
			{
				return;
			}
			Destroy(this.gameObject);
		}
	}
}
