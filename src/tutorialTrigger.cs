/*
 * When a collider tagged Player or invisible enters, sends tutorialType and delay as a Vector2 to
 * tutorialBox and destroys itself, firing once.
 */
using System;
using UnityEngine;

[Serializable]
public class tutorialTrigger : MonoBehaviour
{
	public int tutorialType;

	public float delay;

	public virtual void Start()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			GameObject box = GameObject.Find("tutorialBox");
			// If no tutorialBox exists, the trigger stays for later entries.
			if (box != null)
			{
				box.SendMessage("setTutorial", new Vector2(this.tutorialType, this.delay), SendMessageOptions.DontRequireReceiver);
				Destroy(this.gameObject);
			}
		}
	}
}
