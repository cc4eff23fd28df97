/*
 * Waits delay seconds after start, then plays the attached audio source once.
 */
using UnityEngine;
using System.Collections;

public class delayMusic : MonoBehaviour {
	public float delay = 1.0f;
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(delay);
		audio.Play();
	}
}
