/*
 * Moves a flyer on the z = 0.5 plane. Its positive gravity lifts it until something blocks it from
 * above, where it hangs. While aggro on a Player-tagged target, it swoops every 2.5 s. Aggro
 * starts within 8 units and drops beyond 9, and the flyer destroys itself beyond 300 units.
 */
using UnityEngine;

[System.Serializable]
public class batBehavior : MonoBehaviour
{
	private GameObject target;
	private CharacterController controller;
	
	private bool isAggro;
	private bool isAttacking;
	private float attackCounter;
	private float touchCoolDown;
	
	private float goTime;
	private float gravity = 10;
	private float transitionSpeed = 1.5f;
	
	private Vector3 oldVel;
	private Vector3 vel;
	
	void Start ()
	{
		transform.parent = null;	
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	void Update ()
	{
		float dist = 0;
		Vector3 position = transform.position;
		transform.position = position = new Vector3(position.x, position.y, 0.5f);
		if ((controller.collisionFlags & CollisionFlags.Above) != 0)
		{
			if (touchCoolDown > 0.25f)
			{
				// Touching the ceiling presets the counter so the next aggro frame can swoop at
				// once, and it stops sideways drift.
				attackCounter = 2.5f;
				vel.x = 0;
				touchCoolDown = 0;
			}
		}
		else
		{
			vel.y = vel.y + gravity * Time.deltaTime;	
		}
		
		if (target != null)
		{
			touchCoolDown += Time.deltaTime;
			dist = Vector3.Distance(target.transform.position, transform.position);
			if (dist < 8 && isAggro == false && target.transform.tag == "Player") isAggro = true;
			if (isAggro == true && target.transform.tag != "Player") isAggro = false;
			
			if (isAggro == true)
			{
				attackCounter += Time.deltaTime;
				if (attackCounter > 2.5f && isAttacking == false)
				{
					// Horizontal swoop speed is the distance capped at 6, plus 3, so dist 10 gives
					// 9. Setting goTime to 1 applies the new velocity with no blend.
					float swoopSpeed = dist;
					if (swoopSpeed > 6) swoopSpeed = 6;
					attackCounter = 0;
					if (target.transform.position.x < transform.position.x)
					{
						oldVel = controller.velocity;
						vel = new Vector3(-swoopSpeed - 3, Random.Range(-4f, -7.5f), 0);
						goTime = 1;
					}
					else
					{
						oldVel = controller.velocity;
						vel = new Vector3(swoopSpeed + 3, Random.Range(-4f, -7.5f), 0);
						goTime = 1;
					}
				}
			}
			
			if (dist > 9 && isAggro == true) isAggro = false;
		}
		
		goTime += Time.deltaTime * transitionSpeed;
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));	
		
		if (dist > 300) Destroy(gameObject);
	}
	
	void newTarget(GameObject other)
	{
		if (isAggro == false)
		{
			target = other;
			BroadcastMessage("startAggro", other);
			isAggro = true;
		}
	}
}
