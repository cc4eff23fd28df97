/*
 * Tracks which terrain block the player is in and unloads blocks that have fallen behind or ahead.
 * When checkId is called on a block whose id differs from the stored player block, the generator
 * is asked to check three blocks forward or back. The new player block is stored in PlayerPrefs
 * under the current save number, and every sibling is told to run checkForDestroy. The remaining
 * methods answer id queries by messaging the id back.
 */
using System;
using UnityEngine;

[Serializable]
public class blockId : MonoBehaviour
{
	public int id;

	private GameObject generator;

	private int playerBlockId;

	private int saveNum;

	public virtual void Awake()
	{
		this.saveNum = PlayerPrefs.GetInt("saveNum");
		this.generator = GameObject.Find("Generators/MainTerrain");
	}

	public virtual void receiveId(int id)
	{
		this.id = id;
	}

	public virtual void checkId()
	{
		this.playerBlockId = PlayerPrefs.GetInt("playerBlock" + this.saveNum);
		if (this.playerBlockId != this.id)
		{
			if (this.playerBlockId < this.id)
			{
				// Player id lower than this block means forward travel, so the block three ahead
				// is requested, e.g. entering block 7 asks for checkBlock(10).
				this.generator.BroadcastMessage("checkBlock", this.id + 3, SendMessageOptions.DontRequireReceiver);
			}
			if (this.playerBlockId > this.id)
			{
				this.generator.BroadcastMessage("checkPreviousBlock", this.id - 3, SendMessageOptions.DontRequireReceiver);
			}
			this.playerBlockId = this.id;
			// Saved before the broadcast below, because each sibling's checkForDestroy reads this
			// value from PlayerPrefs.
			PlayerPrefs.SetInt("playerBlock" + this.saveNum, this.id);
			this.transform.parent.BroadcastMessage("checkForDestroy", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void checkForDestroy()
	{
		int playerBlock = PlayerPrefs.GetInt("playerBlock" + this.saveNum);
		// Keeps only blocks within three ids of the player: with the player at 10, block 6
		// (difference 4) is removed and block 7 stays.
		if (playerBlock - this.id > 3 || playerBlock - this.id < -3)
		{
			this.generator.BroadcastMessage("removeBlockId", this.id, SendMessageOptions.DontRequireReceiver);
			Destroy(this.gameObject);
		}
	}

	public virtual void returnId(GameObject other)
	{
		other.SendMessage("receiveId", this.id, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void returnBabyId(GameObject other)
	{
		other.SendMessage("setDeathId", this.id, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void returnMatchId(int tempId)
	{
		if (tempId == this.id)
		{
			GameObject generators = GameObject.Find("Generators");
			generators.BroadcastMessage("matchedId", this.transform.position, SendMessageOptions.DontRequireReceiver);
		}
	}
}
