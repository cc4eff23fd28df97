/*
 * Deals damage through a trigger collider, at most once every half second. OnTriggerStay decides
 * who can be hit: the object set by a startAggro message, any non-terrain tagged object when enemy
 * is false, or the player when requiresTarget is false. Each hit broadcasts OnDamage and enemyHit
 * to the victim, plays attackSound and spawns bloodAnimation between the two.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class attackScript : MonoBehaviour
{
	public int attackPower = 1;
	public GameObject bloodAnimation;
	public AudioClip attackSound;
	public bool enemy = true;
	public bool requiresTarget = true;
	public bool controlBite = true;
	
	private bool canDamage = true;
	private bool isBite;
	private bool isAggro;
	
	private GameObject target;
	private float checkCounter;
	
	private RaycastHit hit;
	
	void Start ()
	{
		if (transform.name == "bite") isBite = true;
		
		// A forest fire spawned within 6 units of the player is removed immediately.
		if (transform.name == "forestfireSingle(Clone)")
		{
			GameObject go = GameObject.FindGameObjectWithTag("Player");
			if (go != null)
			{
				float dist = Vector3.Distance(transform.position, go.transform.position);
				if (dist < 6)
				{
					Destroy(gameObject);
				}
			}
		}
	}
	
	void Update ()
	{
		checkCounter += Time.deltaTime;
		
		// From the first second on, the hitbox removes itself on any frame where a downward ray
		// finds nothing below it.
		if (checkCounter > 1)
		{
			if (Physics.Raycast(transform.position, -transform.up, out hit));
			else Destroy(gameObject);	
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if ((isAggro && other.gameObject == target) || (enemy == false && other.tag != "Untagged" && other.tag != "terrain" && other.tag != "rain") || (requiresTarget == false && other.tag == "Player") || (requiresTarget == false && other.tag == "invisible"))
		{
			if (canDamage == true)
			{
				canDamage = false;	
				if (isBite == true && controlBite == true) collider.enabled = false;
				if (attackSound != null && audio.enabled == true) audio.PlayOneShot(attackSound);
				other.BroadcastMessage("OnDamage", attackPower, SendMessageOptions.DontRequireReceiver);
				other.BroadcastMessage("enemyHit", attackPower, SendMessageOptions.DontRequireReceiver);
				if (transform.tag != "Untagged") other.BroadcastMessage("hitByTarget", gameObject, SendMessageOptions.DontRequireReceiver);
				// This is the midpoint of the two centres: for example, (0,0,0) and (2,4,0) give
				// (1,2,0).
				Vector3 spawnPos = (transform.position + other.transform.position) / 2;
				Instantiate(bloodAnimation, spawnPos, Quaternion.Euler(0, 0, 0));
				StartCoroutine(resetDamage());
			}
		}
	}
	IEnumerator resetDamage()
	{
		yield return new WaitForSeconds(0.5f);
		if (controlBite == true) collider.enabled = true;
		canDamage = true;
	}
	
	void startAggro(GameObject other)
	{
		isAggro = true;
		target = other;
	}
	
	void endAggro()
	{
		isAggro = false;
	}
}
