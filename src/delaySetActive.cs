/*
 * Activates objectToActivate after delay seconds, then disables this component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class delaySetActive : MonoBehaviour
{
	public GameObject objectToActivate;
	public float delay;
	public delaySetActive()
	{
		delay = 1f;
	}

	public IEnumerator Start()
	{
		yield return new WaitForSeconds(delay);
		objectToActivate.SetActive(true);
		enabled = false;
	}
}
