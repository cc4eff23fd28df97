/*
 * Spawns a platform 0.75 units below and three vines stacked two units apart, 1.7 seconds between
 * each, while Update raises the platform 6.5 units over 5.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class vineSpawner : MonoBehaviour {
	public GameObject vine;
	public GameObject platform;
	private float goTime = 0.0f;
	private GameObject plat;
	private float origY = 0;
	IEnumerator Start () {
		plat = (GameObject)Instantiate(platform, transform.position - new Vector3(0, 0.75f, 0), Quaternion.Euler(0,0,0));
		origY = plat.transform.position.y;
		Instantiate(vine, transform.position, Quaternion.Euler(0,0,0));
		yield return new WaitForSeconds(1.7f);
		Instantiate(vine, transform.position + new Vector3(0,2,0), Quaternion.Euler(0,0,0));
		yield return new WaitForSeconds(1.7f);
		Instantiate(vine, transform.position + new Vector3(0,4,0), Quaternion.Euler(0,0,0));
	}
	
	void Update () {
		// goTime reaches 1 after 5.1 seconds; Lerp clamps it, so the platform then stays at origY
		// + 6.5.
		goTime += Time.deltaTime / 5.1f;
		var objectY = Mathf.Lerp(origY, origY + 6.5f, goTime);
		Vector3 platPos = plat.transform.position;
		platPos.y = objectY;
		plat.transform.position = platPos;
	}
}
