/*
 * Jitters the object's local position while isShaking is set. Every speed seconds it adds a random
 * offset in the range -intensity to intensity on each enabled axis.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class camerashake : MonoBehaviour
{
	public float intensity = 0.03f;
	public float speed = 0.05f;
	public bool shakeX = true;
	public bool shakeY = true;
	private float counter;
	private bool isShaking;
	void Start()
	{
	
	}
	
	void Update()
	{
	if (isShaking== true)
	{
	counter+=Time.deltaTime;
	if (counter>speed)
	{
		if (shakeX)
		{
		// Offsets add to the current position, so the object drifts in a random walk until
		// stopShaking puts it back at the local origin.
		float posTemp = transform.localPosition.x+Random.Range(-intensity,intensity);
		Vector3 moveTemp = transform.localPosition;
		moveTemp.x = posTemp;
		transform.localPosition = moveTemp;
		}
		if (shakeY)
		{
		float posTemp = transform.localPosition.y+Random.Range(-intensity,intensity);
		Vector3 moveTemp = transform.localPosition;
		moveTemp.y = posTemp;
		transform.localPosition = moveTemp;
		}
		counter = 0;
	}
	}
	}
	
	/// <summary>
	/// Shakes for shakeTime seconds and then stops without resetting the position.
	/// </summary>
	IEnumerator startShaking(float shakeTime)
	{
	isShaking = true;
	yield return new WaitForSeconds(shakeTime);
	isShaking = false;
	}
	void stopShaking()
	{
	isShaking = false;
	transform.localPosition = new Vector3(0,0,0);
	}
}
