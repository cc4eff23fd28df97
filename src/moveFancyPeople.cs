/*
 * On the first player entry it saves the quest number, stage and required-task flag, then, half a
 * second apart, starts each character's run-in and moves it to spawnPoint, and finally destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class moveFancyPeople : MonoBehaviour { 

public GameObject fancyMan;
public GameObject fancyWoman;
public GameObject spawnPoint;
public int questId;
public int questStage;
public string requiredTask;
	
private bool didSpawn;

//savegame
private int saveNum;

	public void Start(){
		saveNum = PlayerPrefs.GetInt("saveNum");
	}

	public void OnTriggerEnter(Collider other){
		// didSpawn keeps another entry during the waits from starting the coroutine again.
		if (!didSpawn){
			if (other.tag == "Player" || other.tag == "invisible"){
				didSpawn = true;
				StartCoroutine(spawnPeople());
			}
		}
	}
	
	public IEnumerator spawnPeople(){
		
		PlayerPrefs.SetInt("questNum" + saveNum, questId);
		PlayerPrefs.SetInt("questStage" + saveNum, questStage);
		PlayerPrefs.SetInt(requiredTask + saveNum, 1);
		
		yield return new WaitForSeconds(0.5f);
		fancyMan.SendMessage("doRunIn", SendMessageOptions.DontRequireReceiver);
		// doRunIn is sent before the move, so the character already faces right and runs when it
		// appears.
		fancyMan.transform.position = spawnPoint.transform.position;
		yield return new WaitForSeconds(0.5f);
		fancyWoman.SendMessage("doRunIn", SendMessageOptions.DontRequireReceiver);
		fancyWoman.transform.position = spawnPoint.transform.position;
		Destroy(gameObject);
	}
}
