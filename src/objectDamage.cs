/*
 * Deals damage on trigger contact: a solid collider tagged Enemy, Player or invisible, other than
 * one named aggroCollider, gets OnDamage, enemyHit and newTarget broadcast to it, at most once per
 * 0.25 s. The object can then destroy itself, spawning an optional blood effect.
 */
using System;
using UnityEngine;

[Serializable]
public class objectDamage : MonoBehaviour
{
	public int damageAmount = 1;

	public GameObject bloodAnimation;

	public bool destroyOnTouch = true;

	/// <summary>
	/// Starts at the cooldown limit so a hit can land after the first Update.
	/// </summary>
	private float counter = 0.25f;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		counter += Time.deltaTime;
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (!(counter <= 0.25f) && other.name != "aggroCollider" && !other.collider.isTrigger && (other.tag == "Enemy" || other.tag == "Player" || other.tag == "invisible"))
		{
			counter = 0;
			if (transform.parent)
			{
				// An object with the same name as the parent is not hit.
				if (other.transform.name != transform.parent.name)
				{
					other.BroadcastMessage("OnDamage", damageAmount, SendMessageOptions.DontRequireReceiver);
					other.BroadcastMessage("enemyHit", damageAmount, SendMessageOptions.DontRequireReceiver);
					other.BroadcastMessage("newTarget", gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				other.BroadcastMessage("OnDamage", damageAmount, SendMessageOptions.DontRequireReceiver);
				other.BroadcastMessage("enemyHit", damageAmount, SendMessageOptions.DontRequireReceiver);
				other.BroadcastMessage("newTarget", gameObject, SendMessageOptions.DontRequireReceiver);
			}
			if (destroyOnTouch && other.tag != "Untagged")
			{
				if (bloodAnimation)
				{
					Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0, 0, 0));
				}
				Destroy(gameObject);
			}
		}
	}

	public virtual void Main()
	{
	}
}
