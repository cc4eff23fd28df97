/*
 * Counts hits on a creature and destroys its object when the count runs out or a spike hits it,
 * first spawning the death effect if one is set.
 */
using System;
using UnityEngine;

[Serializable]
public class babyHealth : MonoBehaviour
{

	public babyHealth()
	{
		this.health = 5;
	}
	public int health;
	public GameObject deathAnimation;
	private int origHealth;
	public virtual void Start()
	{
		this.origHealth = this.health;
	}
	public virtual void OnDamage(int amount)
	{
		this.health--;
		
		if((this.health <= 0)) 
		{
			if((this.deathAnimation != null))
			{
				Instantiate(this.deathAnimation, transform.position, Quaternion.Euler(0f, 0f, 0f));
			}
			Destroy(gameObject);
		}
	}
	public virtual void addHealth(int amount)
	{
		this.health++;
		
		// origHealth is captured in Start, so healing caps at the starting value: with health 5, a
		// heal at 5 leaves it at 5.
		if((this.health > this.origHealth))
		{
			this.health = this.origHealth;
		}
	}
	public virtual void spikeHit()
	{
		if((this.deathAnimation != null))
		{
			Instantiate(this.deathAnimation, transform.position, Quaternion.Euler(0f, 0f, 0f));
		}
		Destroy(gameObject);
	}
	public virtual void Main()
	{
	}
}
