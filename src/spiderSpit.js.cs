/*
 * Projectile that sticks to what it hits. On a player or invisible collider it attaches, sends
 * caughtInWeb, and after 2.5 seconds sends breakFromWeb and destroys itself. On other objects
 * except enemies, friendlies and the aggroCollider, it just sticks in place.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class spiderSpit : MonoBehaviour
{
    bool isCaught;
    GameObject target;

    public virtual void Update()
    {
        if (target != null)
        {
            // Moves the spit in front of or behind the target along local z, depending on the sign
            // of the target's x scale, so it stays on one side as the target flips.
            if (target.transform.localScale.x < 0)
            {
                Vector3 pos = transform.localPosition;
                pos.z = .1f;
                transform.localPosition = pos;
            }

            else
            {
                Vector3 pos = transform.localPosition;
                pos.z = -.1f;
                transform.localPosition = pos;
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "invisible")
        {
            transform.parent = other.transform;
            transform.localScale = new Vector3(.5f, .5f, .5f);
            // Set after parenting, so the half scale and this offset are relative to the target.
            transform.localPosition = new Vector3(0, -.15f, 0);
            collider.enabled = false;
            rigidbody.isKinematic = true;
            target = other.gameObject;
            StartCoroutine(playerCaught());
        }

        if (other.tag != "Player" && other.tag != "invisible" &&
             other.tag != "Enemy" && other.tag != "Friendly" && other.name != "aggroCollider")
        {
            transform.parent = other.transform;
            collider.enabled = false;
            rigidbody.isKinematic = true;
        }
    }

    public virtual IEnumerator playerCaught()
    {
        target.BroadcastMessage("caughtInWeb", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(2.5f);

        target.BroadcastMessage("breakFromWeb", SendMessageOptions.DontRequireReceiver); 
        Destroy(gameObject);
    }
}
