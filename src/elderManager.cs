/*
 * Chooses one elder prefab from quest number and stage in PlayerPrefs and spawns it at spawnPoint.
 * Any combination not listed keeps index 0, and the listed pairs are disjoint.
 */
using System;
using UnityEngine;

[Serializable]
public class elderManager : MonoBehaviour
{
	public GameObject[] elders;

	public GameObject spawnPoint;

	private int saveNum;

	public virtual void Start()
	{
		this.saveNum = PlayerPrefs.GetInt("saveNum");
		int questNum = PlayerPrefs.GetInt("questNum" + this.saveNum);
		int questStage = PlayerPrefs.GetInt("questStage" + this.saveNum);
		int elderIndex;
		elderIndex = 0;
		if (questNum == 2 && questStage == 3)
		{
			elderIndex = 0;
		}
		if (questNum == 6 && questStage == 3)
		{
			elderIndex = 1;
		}
		if (questNum == 8 && questStage == 1)
		{
			elderIndex = 2;
		}
		if ((questNum == 11 && questStage == 2) || (questNum == 12 && questStage == 1))
		{
			// Quest 11 stage 2 or quest 12 stage 1 selects elders[3], so the array needs at least
			// four entries.
			elderIndex = 3;
		}
		UnityEngine.Object.Instantiate(this.elders[elderIndex], this.spawnPoint.transform.position, Quaternion.Euler(0, 0, 0));
	}
}
