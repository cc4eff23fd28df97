/*
 * Hides the renderer for delay seconds and then shows it, hides it after delay seconds, or both;
 * with both flags set the object appears after one delay and disappears after a second one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class delayActivate : MonoBehaviour
{
	public bool activate;
	public bool deactivate;
	public float delay;
	public delayActivate()
	{
		activate = true;
		delay = 1f;
	}

	public IEnumerator Start()
	{
		if (activate)
		{
			renderer.enabled = false;
			yield return new WaitForSeconds(delay);
			renderer.enabled = true;
		}
		if (deactivate)
		{
			yield return new WaitForSeconds(delay);
			renderer.enabled = false;
		}
	}
}
