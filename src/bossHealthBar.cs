/*
 * Draws a boss health bar that shrinks from its left edge. After each health update, the shown
 * value eases from the previous value to the new one over a quarter second, and deleteBar removes
 * the bar one second after it starts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class bossHealthBar : MonoBehaviour {
	
	public GameObject healthBar;
	
	private int health;
	private int oldHealth;
	private int total;
	private float goTime;
	
	public void Start () {
	}
	

	public void Update () {
		goTime += Time.deltaTime*4;
		
		float newHealth = Mathf.Lerp(oldHealth, health, goTime);
		
		// Full width is 0.9375, and the offset keeps the left edge at -0.46875. For example, half
		// health gives scale 0.46875 and x = 0.234375 - 0.46875 = -0.234375.
		float newScale = newHealth/total * 0.9375f;
		Vector3 scale = healthBar.transform.localScale;
		scale.x = newScale;
		healthBar.transform.localScale = scale;
		float newPos = healthBar.transform.localScale.x/2 - 0.46875f;
		Vector3 pos = healthBar.transform.localPosition;
		pos.x = newPos;
		healthBar.transform.localPosition = pos;
		
	}
	
	public void getBossHealth (int amount) {
		total = amount;
		updateHealth(amount);
	}
	
	public void updateHealth (int amount) {
		oldHealth = health;
		health = amount;
		if (health < 0) {
			health = 0;
		}
		goTime = 0;
	}
	
	public IEnumerator deleteBar () {
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}

}
