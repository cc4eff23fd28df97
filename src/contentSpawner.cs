/*
 * Fills spawn markers among this object's direct children with random prefabs. Start walks every
 * child transform once. A child named Food, Food2, Enemy, Enemy2 or LootContainer whose parent is
 * this object rolls against its chance, and on success a random prefab from the matching array is
 * created at the marker's position. The marker is then deactivated and the coroutine waits
 * yieldTime before going on, which spreads the work over many frames. Once alreadyUsed has been
 * received, each later spawn is sent alreadyUsed as well.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class contentSpawner : MonoBehaviour
{
	public float foodChance;

	public GameObject[] food;

	public float food2Chance;

	public GameObject[] food2;

	public float enemyChance;

	public GameObject[] enemies;

	public float enemy2Chance;

	public GameObject[] enemies2;

	public float containerChance;

	public GameObject[] lootContainers;

	public GameObject[] objectsToReplace;

	private float yieldTime;

	private bool sendUsedMessages;

	/// <summary>
	/// Defaults for a newly added component; values serialized in the scene or prefab replace them.
	/// </summary>
	public contentSpawner()
	{
		this.foodChance = 25f;
		this.food2Chance = 25f;
		this.enemyChance = 50f;
		this.enemy2Chance = 50f;
		this.containerChance = 50f;
		// Each processed marker costs at least 0.025 s, so 40 markers take about one second.
		this.yieldTime = 0.025f;
	}

	public virtual IEnumerator Start()
	{
		// Gathered once, so prefabs spawned during the loop are not scanned for markers, and this
		// object's own transform fails the parent test.
		Component[] children = this.gameObject.GetComponentsInChildren(typeof(Transform));
		int i = 0;
		while (i < children.Length)
		{
			bool canCheck = true;
			// The direct-child test skips markers nested deeper, and with an empty array the
			// marker stays active and no wait happens.
			if (canCheck && children[i] != null && children[i].name == "Food" && children[i].transform.parent == this.transform && this.food.Length != 0)
			{
				// Roll is a float in 0–100 compared with a percentage, e.g. 24.3 < 25 spawns food
				// while 25.0 does not.
				float randFoodRange = UnityEngine.Random.Range(0, 100f);
				if (randFoodRange < this.foodChance)
				{
					// The integer overload excludes its upper bound, so the index always falls
					// inside the array.
					int randFood = UnityEngine.Random.Range(0, this.food.Length);
					GameObject foodPrefab = (GameObject)Instantiate(this.food[randFood], children[i].transform.position, Quaternion.Euler(0, 0, 0));
					foodPrefab.transform.parent = this.transform;
					if (this.sendUsedMessages)
					{
						// Read at spawn time, so an alreadyUsed arriving part-way through affects
						// only markers processed after it.
						foodPrefab.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
					}
				}
				children[i].gameObject.SetActive(false);
				canCheck = false;
				yield return new WaitForSeconds(this.yieldTime);
			}
			if (canCheck && children[i] != null && children[i].name == "Food2" && children[i].transform.parent == this.transform && this.food2.Length != 0)
			{
				float randFoodRange2 = UnityEngine.Random.Range(0, 100f);
				if (randFoodRange2 < this.food2Chance)
				{
					int randFood2 = UnityEngine.Random.Range(0, this.food2.Length);
					GameObject foodPrefab2 = (GameObject)Instantiate(this.food2[randFood2], children[i].transform.position, Quaternion.Euler(0, 0, 0));
					foodPrefab2.transform.parent = this.transform;
					if (this.sendUsedMessages)
					{
						foodPrefab2.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
					}
				}
				children[i].gameObject.SetActive(false);
				canCheck = false;
				yield return new WaitForSeconds(this.yieldTime);
			}
			if (canCheck && children[i] != null && children[i].name == "Enemy" && children[i].transform.parent == this.transform && this.enemies.Length != 0)
			{
				float randEnemyRange = UnityEngine.Random.Range(0, 100f);
				if (randEnemyRange < this.enemyChance)
				{
					int randEnemy = UnityEngine.Random.Range(0, this.enemies.Length);
					// Enemies are not reparented to this object, unlike food and containers.
					GameObject enemyPrefab = (GameObject)Instantiate(this.enemies[randEnemy], children[i].transform.position, Quaternion.Euler(0, 0, 0));
					if (this.sendUsedMessages)
					{
						enemyPrefab.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
					}
				}
				children[i].gameObject.SetActive(false);
				yield return new WaitForSeconds(this.yieldTime);
			}
			if (canCheck && children[i] != null && children[i].name == "Enemy2" && children[i].transform.parent == this.transform && this.enemies2.Length != 0)
			{
				float randEnemyRange2 = UnityEngine.Random.Range(0, 100f);
				if (randEnemyRange2 < this.enemy2Chance)
				{
					int randEnemy2 = UnityEngine.Random.Range(0, this.enemies2.Length);
					GameObject enemyPrefab2 = (GameObject)Instantiate(this.enemies2[randEnemy2], children[i].transform.position, Quaternion.Euler(0, 0, 0));
					if (this.sendUsedMessages)
					{
						enemyPrefab2.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
					}
				}
				children[i].gameObject.SetActive(false);
				yield return new WaitForSeconds(this.yieldTime);
			}
			if (canCheck && children[i] != null && children[i].name == "LootContainer" && children[i].transform.parent == this.transform && this.lootContainers.Length != 0)
			{
				float randContainerRange = UnityEngine.Random.Range(0, 100f);
				if (randContainerRange < this.containerChance)
				{
					int randContainer = UnityEngine.Random.Range(0, this.lootContainers.Length);
					GameObject containerPrefab = (GameObject)Instantiate(this.lootContainers[randContainer], children[i].transform.position, Quaternion.Euler(0, 0, 0));
					containerPrefab.transform.parent = this.transform;
					if (this.sendUsedMessages)
					{
						containerPrefab.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver);
					}
				}
				children[i].gameObject.SetActive(false);
				yield return new WaitForSeconds(this.yieldTime);
			}
			i++;
		}
		yield break;
	}

	public virtual void alreadyUsed()
	{
		this.sendUsedMessages = true;
	}
}
