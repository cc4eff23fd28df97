using UnityEngine;

//the clock of the day: sits on the sky that holds the sun, moon, stars, lights and fog, sends them doDay / doNight,
//sends addDay to the GUI each morning, and keeps the hour under "startTime" plus the save slot

public class dayNightCycle : MonoBehaviour {

	public float dayLength = 600f;

	private float time;
	private bool isNight;
	private int saveNum;

	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		// Hours 0 to 24: day before 12, night after. A new game's 0 is the dawn of its first day.
		time = PlayerPrefs.GetFloat("startTime" + saveNum);
		isNight = time == 0 || time >= 12;
	}
	
	void Update () {
		time += Time.deltaTime * 24 / dayLength;
		if(time >= 24)
			time -= 24;
		if(isNight == true && time < 12) {
			isNight = false;
			BroadcastMessage("doDay", SendMessageOptions.DontRequireReceiver);
			GameObject.Find("GUI").BroadcastMessage("addDay", SendMessageOptions.DontRequireReceiver);
		}
		if(isNight == false && time >= 12) {
			isNight = true;
			BroadcastMessage("doNight", SendMessageOptions.DontRequireReceiver);
		}
		PlayerPrefs.SetFloat("startTime" + saveNum, time);
	}
}
