/*
 * Works as a detection trigger under an enemy whose parent holds the main collider. When something
 * enters, the parent first stops colliding with players, invisible objects and friendlies, and
 * also with enemies if ignoreEnemyPhysics is set. The intruder is then checked against every
 * enabled category flag by spawned name or tag. Each match sends newTarget up the hierarchy with
 * the intruder, so one object can raise several messages. attackInstantly separately sends
 * instantAttack.
 */
using UnityEngine;

[System.Serializable]
public class aggroTarget : MonoBehaviour
{
	public bool player;
	public bool mountainLion;
	public bool fox;
	public bool porcupine;
	public bool wolf;
	public bool hunter;
	public bool bear;
	public bool snake;
	public bool spider;
	public bool warthog;
	public bool ghost;
	public bool skunk;
	public bool deer;
	public bool elk;
	public bool friendly;
	public bool attackInstantly;
	public bool ignoreEnemyPhysics = true;
	
	void OnTriggerEnter(Collider other)
	{	
		if (ignoreEnemyPhysics == true)
		{
			// The comparison keeps the parent from being told to ignore its own collider.
			// transform.parent must exist here.
			if (other.tag == "Player" || other.tag == "invisible" || other.tag == "Friendly" || other.tag == "Enemy")
			{
				if (other.collider != transform.parent.collider)Physics.IgnoreCollision(other.collider, transform.parent.collider);
			}
		}
		else
		{	
			if (other.tag == "Player" || other.tag == "invisible" || other.tag == "Friendly")
			{
				if (other.collider != transform.parent.collider)Physics.IgnoreCollision(other.collider, transform.parent.collider);
			}
		}
		
		if (player == true)
		{
			if (other.tag == "Player" || other.tag == "invisible")
			{
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		if (mountainLion == true)
		{
			// Instantiated prefabs get the "(Clone)" suffix, so these name checks match only
			// spawned copies, not objects placed directly in the scene.
			if (other.name == "mountainlion(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		if (fox == true)
		{
			if (other.name == "Fox(Clone)" || other.name == "ArcticFox(Clone)" ) {
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		if (porcupine == true)
		{
			if (other.name == "Porcupine(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		if (wolf == true)
		{
			if (other.name == "Wolf(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		if (hunter == true)
		{
			if (other.name == "HunterBlue(Clone)" || other.name == "HunterRed(Clone)" || other.name == "HunterCowboy1(Clone)" || other.name == "HunterCowboy2(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		if (bear == true)
		{
			if (other.name == "Bear(Clone)" || other.name == "PolarBear(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		if (snake == true)
		{
			if (other.name == "Snake(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		if (spider == true)
		{
			if (other.name == "Spider(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}			
		}
			
		if (warthog == true)
		{
			if (other.name == "Warthog(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}			
		}
		
		if (ghost == true)
		{
			if (other.name == "Ghost1(Clone)" || other.name == "Ghost2(Clone)" || other.name == "Skeleton(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}			
		}
		
		if (skunk == true)
		{
			if (other.name == "Skunk(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		if (elk == true)	
		{
			if (other.name == "Elk(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		if (deer == true)
		{
			if (other.name == "DeerFriendly(Clone)") {
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		// This flag matches by tag rather than by name, so any Friendly-tagged object qualifies.
		if (friendly == true)
		{
			if (other.tag == "Friendly") {
				SendMessageUpwards("newTarget", other.gameObject);
			}
		}
		
		if (attackInstantly == true)
		{
			// Unlike the player check above, an invisible-tagged object does not trigger this
			// argument-less message.
			if (other.tag == "Enemy" || other.tag == "Player") SendMessageUpwards("instantAttack");
		}
	}
}
