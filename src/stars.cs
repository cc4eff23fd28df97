/*
 * Fades the material's alpha: doDay moves it toward 0 and doNight moves it toward 0.5, at 1/speed
 * per second. With speed 32, a full fade between 0 and 0.5 takes 16 s. The last step can overshoot
 * slightly.
 */
using UnityEngine;

public class stars : MonoBehaviour {

	public float speed = 32f;

	private bool doingDay = false;
	private bool doingNight = false;

	void Start () {
	
	}
	
	void Update () {
		if(doingDay == true) {
			if(renderer.material.color.a > 0) {
				var color = renderer.material.color;
				color.a = renderer.material.color.a - Time.deltaTime/speed;
				renderer.material.color = color;
			}
		}
		if(doingNight == true) {
			if(renderer.material.color.a < 0.5f) {
				var color = renderer.material.color;
				color.a = renderer.material.color.a + Time.deltaTime/speed;
				renderer.material.color = color;
			}
		}
	}

	public void doNight() {
		doingNight = true;
		doingDay = false;
	}
	public void doDay() {
		doingDay = true;
		doingNight = false;
	}

}
