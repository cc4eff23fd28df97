/*
 * Plays a sliding sound and dust particles while the rigidbody moves faster than 0.25 and is not
 * falling faster than 0.5, and stops them otherwise. A trigger tagged antlerlight pushes the block
 * away from itself at speed 3 along x.
 */
using UnityEngine;

[System.Serializable]
public class blockDust : MonoBehaviour
{
	public GameObject dust;
	private bool isOn;
	public void Start()
	{
		dust.transform.particleSystem.Stop();
		rigidbody.drag = 1f;
	}

	public void Update()
	{
		// isOn keeps Play and Stop from being called again on every frame.
		if ((((rigidbody.velocity.magnitude < 0.25f) && isOn) || ((rigidbody.velocity.y < -0.5f) && isOn)))
		{
			isOn = false;
			if ((audio != null))
			{
				audio.Stop();
			}
			if ((dust != null))
			{
				dust.transform.particleSystem.Stop();
			}
		}
		if ((((rigidbody.velocity.magnitude > 0.25f) && !isOn) && (rigidbody.velocity.y > -0.5f)))
		{
			isOn = true;
			if ((audio != null))
			{
				audio.Play();
			}
			if ((dust != null))
			{
				dust.transform.particleSystem.Play();
			}
		}
	}

	public void OnTriggerStay(Collider other)
	{
		if ((other.tag == "antlerlight"))
		{
			if ((other.transform.position.x < transform.position.x))
			{
				rigidbody.velocity = new Vector3(-3, rigidbody.velocity.y, rigidbody.velocity.z);
			}
			else
			{
				rigidbody.velocity = new Vector3(3, rigidbody.velocity.y, rigidbody.velocity.z);
			}
		}
	}
}
