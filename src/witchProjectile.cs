using UnityEngine;

/// <summary>
/// The witch's shot: flies straight at where its target stood when fired, hurts the deer it hits
/// and tells the witch, whose resetCounter starts the dodge over; it is gone on a hit, or
/// lifeTime seconds after the shot once it has passed.
/// </summary>
[System.Serializable]
public class witchProjectile : MonoBehaviour {

	public float speed = 10;
	public int damageAmount = 1;
	public float lifeTime = 2.5f;
	private GameObject witch;
	private Vector3 dir;

	void Start () {
		Destroy(gameObject, lifeTime);
	}

	void Update () {
		transform.position += dir * Time.deltaTime * speed;
	}

	// dir is fixed once here, so a deer that moves away dodges the shot.
	void getTarget(GameObject other) {
		dir = (other.transform.position - transform.position).normalized;
	}

	void returnTo(GameObject other) {
		witch = other;
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" || other.tag == "invisible") {
			other.SendMessage("OnDamage", damageAmount, SendMessageOptions.DontRequireReceiver);
			witch.SendMessage("resetCounter", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
}
