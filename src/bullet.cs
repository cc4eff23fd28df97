/*
 * Lets the projectile fly unaffected by gravity for a quarter second, then turns gravity on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bullet : MonoBehaviour
{
	public IEnumerator Start()
	{
		yield return new WaitForSeconds(0.25f);
		rigidbody.useGravity = true;
	}
}
