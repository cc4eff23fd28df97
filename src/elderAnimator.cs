/*
 * Shows the first stand frame until a Player or invisible collider enters. It then plays the stand
 * sequence once and loops the idle sequence, pausing three seconds after each pass.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class elderAnimator : MonoBehaviour {

	public Texture[] stand;
	public Texture[] idle;
	public float frameRate = 8;
	private bool standUp;
	private bool isUp;
	private bool doingIdle;
	private int i;
	private float counter;

	// Use this for initialization
	void Start () {
		renderer.material.mainTexture = stand[0];
	}
	
	// Update is called once per frame
	void Update () {
		if (standUp) {
			counter += Time.deltaTime * frameRate;
			// Frame i appears once counter passes i, so at frameRate 8 a new frame shows every
			// eighth of a second.
			if (counter > i) {
				renderer.material.mainTexture = stand[i];
				i++;
				if (i >= stand.Length) {
					standUp = false;
					doingIdle = true;
					i = 0;
					counter = 0;
				}
			}
		}
		if (doingIdle) {
			counter += Time.deltaTime * frameRate;
			if (counter > i) {
				renderer.material.mainTexture = idle[i];
				i++;
				if (i >= idle.Length) {
					doingIdle = false;
					StartCoroutine(resetIdle());
				}
			}
		}
	}
	
	IEnumerator resetIdle() {
		yield return new WaitForSeconds(3);
		doingIdle = true;
		counter = 0;
		i = 0;
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" || other.tag == "invisible") {
			// isUp is never cleared, so standing happens only once.
			if (!isUp) {
				standUp = true;
				isUp = true;
			}
		}
	}
}
