/*
 * Runs a quest encounter with the witch: pressing up nearby plays firstDialogue, she then attacks
 * with projectiles until dodgeCounter passes 30 seconds, and talking again plays completedDialogue
 * and spawns a reward. The flags carry the state between calls: isTalking blocks new dialogue
 * until stoppedTalking, isAttacking drives the attack timers, and didAttack selects the second
 * dialogue. Quest progress saved for the current slot decides in Start whether she can still talk.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class witchOneBehavior : MonoBehaviour
{
	public string[] firstDialogue;
	public string[] completedDialogue;
	public GameObject rewardObject;
	public GameObject projectile;
	public GameObject projPos;
	public int questId;
	public int questStage;
	public AudioClip itemSound;
	public GameObject itemParticle;
	public witchOneBehavior()
	{
		questId = 9;
		questStage = 1;
		canTalk = true;
		// attackCounter starts at 2, so the first shot comes 0.8 seconds after the fight begins.
		attackCounter = 2f;
	}

	private bool didAttack;
	private bool isAttacking;
	private bool playerHere;
	private bool isTalking;
	private GameObject target;
	private float origX;
	private bool canTalk;
	private float dodgeCounter;
	private float attackCounter;
	private bool mobilePressed;
	private int saveNum;
	public void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		origX = transform.localScale.x;
		int checkQuestNum = PlayerPrefs.GetInt("questNum" + saveNum);
		int checkQuestStage = PlayerPrefs.GetInt("questStage" + saveNum);
		// If the saved quest is past this stage, or is a later quest, she stays silent and her key
		// is removed.
		if (((checkQuestNum == questId) && (checkQuestStage > questStage)))
		{
			canTalk = false;
			BroadcastMessage("deleteKey", SendMessageOptions.DontRequireReceiver);
		}
		if ((checkQuestNum > questId))
		{
			canTalk = false;
			BroadcastMessage("deleteKey", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Update()
	{
		if ((target != null))
		{
			// Mirrors the x scale so she faces the last target, even after it leaves the trigger.
			if ((target.transform.position.x >= transform.position.x))
			{
				transform.localScale = new Vector3(origX, transform.localScale.y, transform.localScale.z);
			}
			else
			{
				transform.localScale = new Vector3((origX * -1f), transform.localScale.y, transform.localScale.z);
			}
		}
		// Either the button or an upward stick push opens dialogue, and the flags keep it from
		// reopening while she is talking or fighting.
		if (((Input.GetButtonDown("key1down") && playerHere) && (!isTalking && !isAttacking)))
		{
			setupDialogue();
		}
		if ((((Input.GetAxis("p1vertical") > 0.75f) && playerHere) && (!isTalking && !isAttacking)))
		{
			setupDialogue();
		}
		if (isAttacking)
		{
			dodgeCounter += Time.deltaTime;
			attackCounter += Time.deltaTime;
			if ((attackCounter > 2.8f))
			{
				attackCounter = 0;
				StartCoroutine(doAttack());
			}
			// resetCounter zeroes dodgeCounter, so the fight ends only after 30 seconds pass
			// without a reset.
			if ((dodgeCounter > 30f))
			{
				isAttacking = false;
				didAttack = true;
				BroadcastMessage("activateKey", SendMessageOptions.DontRequireReceiver);
				BroadcastMessage("tiredAnimation", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public IEnumerator doAttack()
	{
		BroadcastMessage("doingAttack", SendMessageOptions.DontRequireReceiver);
		// The projectile spawns a quarter second after the attack message.
		yield return new WaitForSeconds(0.25f);
		GameObject proj;
		proj = (GameObject)Instantiate(projectile, projPos.transform.position, Quaternion.Euler(0, 0, 0));
		proj.SendMessage("getTarget", target, SendMessageOptions.DontRequireReceiver);
		proj.SendMessage("returnTo", this.gameObject, SendMessageOptions.DontRequireReceiver);
	}

	public void resetCounter()
	{
		dodgeCounter = 0;
	}

	public void setupDialogue()
	{
		// isTalking is set before the check and cleared again if she cannot talk, so presses while
		// she is silent do nothing.
		isTalking = true;
		if (canTalk)
		{
			if (!didAttack)
			{
				sendFirstDialogue();
			}
			if (didAttack)
			{
				sendCompletedDialogue();
			}
		}
		else
		{
			isTalking = false;
		}
	}

	public void sendFirstDialogue()
	{
		GameObject dialogueBox;
		dialogueBox = GameObject.Find("dialogueBox");
		dialogueBox.SendMessage("startDialogue", firstDialogue, SendMessageOptions.DontRequireReceiver);
		dialogueBox.SendMessage("finishedObject", this.gameObject, SendMessageOptions.DontRequireReceiver);
		// target is set in OnTriggerEnter together with playerHere, which setupDialogue requires,
		// so it is non-null here.
		target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
	}

	public void sendCompletedDialogue()
	{
		GameObject dialogueBox;
		dialogueBox = GameObject.Find("dialogueBox");
		dialogueBox.SendMessage("startDialogue", completedDialogue, SendMessageOptions.DontRequireReceiver);
		dialogueBox.SendMessage("finishedObject", this.gameObject, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
	}

	public void OnTriggerEnter(Collider other)
	{
		if (((other.tag == "Player") || (other.tag == "invisible")))
		{
			BroadcastMessage("playerTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
			target = other.gameObject;
			playerHere = true;
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (((other.tag == "Player") || (other.tag == "invisible")))
		{
			playerHere = false;
		}
	}

	public IEnumerator stoppedTalking()
	{
		yield return new WaitForSeconds(0.1f);
		isTalking = false;
		// The first talk starts the fight; after the second talk the reward spawns only once,
		// because canTalk is cleared right after.
		if (!didAttack)
		{
			isAttacking = true;
			BroadcastMessage("deactivateKey", SendMessageOptions.DontRequireReceiver);
		}
		if (didAttack)
		{
			if ((rewardObject != null))
			{
				if ((canTalk))
				{
					spawnReward();
				}
			}
			canTalk = false;
			// Unlike Start, this sends deleteKey only to this object, not to its children.
			SendMessage("deleteKey", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void spawnReward()
	{
		if ((itemSound != null))
		{
			if ((audio != null))
			{
				audio.PlayOneShot(itemSound);
			}
		}
		if ((itemParticle != null))
		{
			Instantiate(itemParticle, transform.position, Quaternion.Euler(0, 0, 0));
		}
		Instantiate(rewardObject, transform.position, Quaternion.Euler(0, 0, 0));
	}

	public void cutShort()
	{
		// Clears isTalking without starting the fight or the reward that stoppedTalking would.
		isTalking = false;
	}
}
