/*
 * Moves this object up or down as a sun, or as a moon when invert is set, for a day and night
 * cycle. Start restores its height, goTime and direction flags from save-slot PlayerPrefs keys,
 * and Update writes them back about once a second. The doDay and doNight coroutines pick the
 * direction, and the moon's direction is always the opposite of the sun's.
 */
using System.Collections;
using UnityEngine;

public class sun : MonoBehaviour {

	public bool invert = false;
	public bool changeSize = true;
	public float speed = 12000f;
	public float maxHeight = 20f;
	
	private bool doingDay = false;
	private bool doingNight = false;
	
	private float goTime = 0.0f;
	private float posCounter = 0.0f;

	private int saveNum;

	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		string savedDay = null;
		string savedNight = null;
		if(invert == false) {
			var load = PlayerPrefs.GetFloat("sunPos" + saveNum);
			// A saved height of 0 is treated as no save, so the position from the scene is kept.
			if(load != 0) {
				var pos = transform.localPosition;
				pos.y = load;
				transform.localPosition = pos;
			}
			goTime = PlayerPrefs.GetFloat("sunGoTime" + saveNum);
			savedDay = PlayerPrefs.GetString("sunDay" + saveNum);
			savedNight = PlayerPrefs.GetString("sunNight" + saveNum);
		}
		else {
			var load = PlayerPrefs.GetFloat("moonPos" + saveNum);
			if(load != 0) {
				var pos = transform.localPosition;
				pos.y = load;
				transform.localPosition = pos;
			}
			goTime = PlayerPrefs.GetFloat("moonGoTime" + saveNum);
			savedDay = PlayerPrefs.GetString("moonDay" + saveNum);
			savedNight = PlayerPrefs.GetString("moonNight" + saveNum);
		}
		// These compare against the output of bool.ToString. Any other value leaves the flag
		// false.
		if(savedDay == "True") doingDay = true;
		if(savedDay == "False") doingDay = false;
		if(savedNight == "True") doingNight = true;
		if(savedNight == "False") doingNight = false;
	}
	
	void Update () {
		if(doingDay == true && Time.timeScale > 0) {
			// Each frame lerps from the current height toward maxHeight by goTime, which reaches 1
			// after 4000 s when speed is 12000. The motion eases and stops at maxHeight.
			goTime += Time.deltaTime / (speed/3);
			var pos = transform.localPosition;
			pos.y = Mathf.Lerp(transform.localPosition.y, maxHeight, goTime);
			transform.localPosition = pos;
		}
		if(doingNight == true && Time.timeScale > 0) {
			// goTime falls from 1 at 1/speed per second, pulling the height toward -20. Lerp
			// clamps t, so the height stays at -20 once goTime drops below 0.
			goTime -= Time.deltaTime / speed;
			var pos = transform.localPosition;
			pos.y = Mathf.Lerp(-20, transform.localPosition.y, goTime);
			transform.localPosition = pos;
		}
		
		if(changeSize == true) {
			// A height of 20 gives a scale of 17.5, and -20 gives 22.5.
			var scaleAmt = -(transform.localPosition.y/8) + 20;
			transform.localScale = new Vector3(scaleAmt, scaleAmt, 1);
		}
		posCounter += Time.deltaTime;
		if(posCounter > 1) {
			if(invert == false) {
				PlayerPrefs.SetFloat("sunPos" + saveNum, transform.localPosition.y);
				PlayerPrefs.SetFloat("sunGoTime" + saveNum, goTime);
				PlayerPrefs.SetString("sunDay" + saveNum, doingDay.ToString());
				PlayerPrefs.SetString("sunNight" + saveNum, doingNight.ToString());
			}
			else {
				PlayerPrefs.SetFloat("moonPos" + saveNum, transform.localPosition.y);
				PlayerPrefs.SetFloat("moonGoTime" + saveNum, goTime);
				PlayerPrefs.SetString("moonDay" + saveNum, doingDay.ToString());
				PlayerPrefs.SetString("moonNight" + saveNum, doingNight.ToString());
			}
			posCounter = 0;
		}
	}

	/// <summary>
	/// Must be started as a coroutine. The sun waits 10 s before rising from goTime 0, while the
	/// moon starts sinking at once from goTime 1. doNight mirrors this.
	/// </summary>
	public IEnumerator doDay () {
		if(invert == false) {
			yield return new WaitForSeconds(10);
			doingDay = true;
			doingNight = false;
			goTime = 0;
		}
		if(invert == true) {
			doingNight = true;
			doingDay = false;
			goTime = 1;
		}
	}
	public IEnumerator doNight () {
		if(invert == false) {
			doingNight = true;
			doingDay = false;
			goTime = 1;
		}
		if(invert == true) {
			yield return new WaitForSeconds(10);
			doingDay = true;
			doingNight = false;
			goTime = 0;
		}
	}

}
