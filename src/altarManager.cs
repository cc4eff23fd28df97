/*
 * Displays the relics the player has collected on an altar, per save slot. Start hides every relic
 * and then shows the ones already placed. When the player (tagged "Player" or "invisible") enters
 * the trigger, any relics collected since then are revealed one at a time with sound and
 * particles. The new placed count is then saved, and reaching six relics starts the end-game fade.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class altarManager : MonoBehaviour
{
	public GameObject[] relics;
	public AudioClip[] sounds;
	public GameObject particles;
	/// <summary>
	/// Number of relics already shown on the altar, stored in PlayerPrefs under "altarStage" plus
	/// the slot number; relicStage is the collected count stored the same way.
	/// </summary>
	private int altarStage;
	private int relicStage;
	private int saveNum;
	private bool revealing;
	void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		particles.BroadcastMessage("stopParticle",SendMessageOptions.DontRequireReceiver);
		altarStage = PlayerPrefs.GetInt("altarStage"+saveNum);
		relicStage = PlayerPrefs.GetInt("relicStage"+saveNum);
		for (int i = 0;i<relics.Length;i++)
		{
			relics[i].renderer.enabled = false;
		}
		// Runs after the hide loop, so exactly the first altarStage relics end up visible.
		relicsOnStart();
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			// Both counts are re-read on each entry because the collected count may have changed
			// since Start.
			altarStage = PlayerPrefs.GetInt("altarStage"+saveNum);
			relicStage = PlayerPrefs.GetInt("relicStage"+saveNum);
			// The revealing flag keeps a second reveal coroutine from starting while one is still
			// running.
			if (altarStage<relicStage && !revealing)
			{
				revealing = true;
				StartCoroutine(this.updateRelics());
			}
			other.BroadcastMessage("savePassiveGame",SendMessageOptions.DontRequireReceiver);
		}
	}
	IEnumerator updateRelics()
	{
	particles.BroadcastMessage("startParticle",SendMessageOptions.DontRequireReceiver);
	yield return new WaitForSeconds(1.6f);
	// For example, altarStage 2 and relicStage 4 reveal relics[2] and relics[3], each taking 0.8 s
	// after the 1.6 s particle lead.
	for (int i = altarStage; i<relicStage;i++)
	{
	yield return new WaitForSeconds(0.3f);
	audio.PlayOneShot(sounds[i]);
	yield return new WaitForSeconds(0.1f);
	relics[i].renderer.enabled = true;
	yield return new WaitForSeconds(0.4f);
	}
	particles.BroadcastMessage("stopParticle",SendMessageOptions.DontRequireReceiver);
	PlayerPrefs.SetInt("altarStage"+saveNum,relicStage);
	revealing = false;
	if (relicStage == 6)
	{
	StartCoroutine(this.doEndGame());
	}
	}
	void relicsOnStart()
	{
	for (int i = 0;i<altarStage; i++)
	{
	relics[i].renderer.enabled = true;
	}
	}
	IEnumerator doEndGame()
	{
	GameObject gameGUI = GameObject.Find("GUI");
	yield return new WaitForSeconds(0.6f);
	gameGUI.BroadcastMessage("doEndFade",SendMessageOptions.DontRequireReceiver);
	}
}
