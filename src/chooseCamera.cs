/*
 * Slowly dollies the camera along z from startZ toward endZ until zoomDeer or zoomHuman arrives.
 * After that it eases the camera toward a point six units along negative z from the chosen block.
 */
using UnityEngine;

public class chooseCamera : MonoBehaviour {
	public float startZ = -55;
	public float endZ = -26;
	public float speed = 15;
	
	public GameObject deerBlock;
	public GameObject humanBlock;
	
	private float goTime;
	
	private bool choseDeer;
	private bool choseHuman;
	
	private Vector3 choicePos;
	
	void Start () {
		Vector3 tempPos = transform.position;
		tempPos.z = startZ;
		transform.position = tempPos;
	}
	
	void Update () {
		if(!choseDeer && !choseHuman) {
			// goTime keeps growing and is the lerp fraction from the current position, so the
			// approach speeds up over time, and a larger speed makes it slower.
			goTime += Time.deltaTime / (speed * 100);
			
			Vector3 tempPos = transform.position;
			tempPos.z = Mathf.Lerp(transform.position.z, endZ, goTime);
			transform.position = tempPos;
		}
		
		if(choseDeer || choseHuman) {
			goTime = Time.deltaTime / 1.5f;
			
			transform.position = Vector3.Lerp(transform.position, choicePos, goTime);
		}
	}
	
	public void zoomDeer() {
		choseDeer = true;
		
		choicePos = deerBlock.transform.position - new Vector3(0, 0, 6);
		
		goTime = 0;
	}
	
	public void zoomHuman() {
		choseHuman = true;
		
		choicePos = humanBlock.transform.position - new Vector3(0, 0, 6);
		
		goTime = 0;
	}
}
