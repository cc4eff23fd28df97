/*
 * Shows up to eight timed buff icons in a row of GUITexture slots, filled from the left. addBuff
 * maps a buff id to a texture and a duration, then either refreshes the slot already showing that
 * texture or claims the first empty slot through the matching setBuff method, which shows the icon
 * and starts its countdown. Update counts each slot down, makes it flash during its last three
 * seconds, and when it expires clears it and calls updateBuffs so that later slots shift left to
 * close the gap. counter, flashCounts and icons stay in step by index, so icons needs eight
 * entries.
 */
using UnityEngine;

public class buffManager : MonoBehaviour {
	
	public GUITexture[] icons;
	public Texture[] textures;
	/// <summary>
	/// Seconds left per slot; Update only counts down a slot whose value is zero or above.
	/// </summary>
	private float[] counter;
	private float[] flashCounts;
	/// <summary>
	/// Interval in seconds between flash toggles, so a fading icon flips about twelve times a
	/// second.
	/// </summary>
	private float flashSpeed = 0.08f;
	
	// Use this for initialization
	void  Start (){
		counter = new float[]{0f,0f,0f,0f,0f,0f,0f,0f};
		flashCounts = new float[]{0f,0f,0f,0f,0f,0f,0f,0f};
		
		for(var i=0;i<icons.Length;i++)
		{
			icons[i].guiTexture.enabled = false;
			icons[i].texture = null;
		}
	}
	
	// Update is called once per frame
	void  Update (){
		var flash = true;
		
		// Slot 0. The blocks below repeat the same steps for slots 1 to 7, except that slot 7 does
		// not call updateBuffs.
		if(counter[0] >= 0)
		{
			counter[0] -= Time.deltaTime;
			
			// In the last three seconds flashCounts runs down, and each time it reaches zero it is
			// reset to flashSpeed and the icon's visibility flips; with 0.02 s frames that is
			// every fourth frame.
			if(counter[0] < 3)
			{
				flashCounts[0] -= Time.deltaTime;
				
				if(flashCounts[0] <= 0)
				{
					flashCounts[0] = flashSpeed;
					if(icons[0].enabled == flash)
						icons[0].guiTexture.enabled = false;
					else
						icons[0].guiTexture.enabled = true;
				}

			}
			
			// The texture is cleared first, then updateBuffs overwrites this slot with its
			// right-hand neighbour.
			if(counter[0] <= 0)
			{
				icons[0].texture = null;
				
				updateBuffs(0);
			}
		}
		
		if(counter[1] >= 0)
		{
			counter[1] -= Time.deltaTime;
			
			if(counter[1] < 3)
			{
				flashCounts[1] -= Time.deltaTime;
				
				if(flashCounts[1] <= 0)
				{
					flashCounts[1] = flashSpeed;
					if(icons[1].enabled == flash)
						icons[1].guiTexture.enabled = false;
					else
						icons[1].guiTexture.enabled = true;
				}

			}
			
			if(counter[1] <= 0)
			{
				icons[1].texture = null;
				
				updateBuffs(1);
			}
		}
		
		if(counter[2] >= 0)
		{
			counter[2] -= Time.deltaTime;
			
			if(counter[2] < 3)
			{
				flashCounts[2] -= Time.deltaTime;
				
				if(flashCounts[2] <= 0)
				{
					flashCounts[2] = flashSpeed;
					if(icons[2].enabled == flash)
						icons[2].guiTexture.enabled = false;
					else
						icons[2].guiTexture.enabled = true;
				}

			}
			
			if(counter[2] <= 0)
			{
				icons[2].texture = null;
				
				updateBuffs(2);
			}
		}
		
		if(counter[3] >= 0)
		{
			counter[3] -= Time.deltaTime;
			
			if(counter[3] < 3)
			{
				flashCounts[3] -= Time.deltaTime;
				
				if(flashCounts[3] <= 0)
				{
					flashCounts[3] = flashSpeed;
					if(icons[3].enabled == flash)
						icons[3].guiTexture.enabled = false;
					else
						icons[3].guiTexture.enabled = true;
				}
			}
			
			if(counter[3] <= 0)
			{
				icons[3].texture = null;
				
				updateBuffs(3);
			}
		}
		
		if(counter[4] >= 0)
		{
			counter[4] -= Time.deltaTime;
			
			if(counter[4] < 3)
			{
				flashCounts[4] -= Time.deltaTime;
				
				if(flashCounts[4] <= 0)
				{
					flashCounts[4] = flashSpeed;
					if(icons[4].enabled == flash)
						icons[4].guiTexture.enabled = false;
					else
						icons[4].guiTexture.enabled = true;
				}

			}
			
			if(counter[4] <= 0)
			{
				icons[4].texture = null;
				
				updateBuffs(4);
			}
		}
		
		if(counter[5] >= 0)
		{
			counter[5] -= Time.deltaTime;
			
			if(counter[5] < 3)
			{
				flashCounts[5] -= Time.deltaTime;
				
				if(flashCounts[5] <= 0)
				{
					flashCounts[5] = flashSpeed;
					if(icons[5].enabled == flash)
						icons[5].guiTexture.enabled = false;
					else
						icons[5].guiTexture.enabled = true;
				}

			}
			
			if(counter[5] <= 0)
			{
				icons[5].texture = null;
				
				updateBuffs(5);
			}
		}
		
		if(counter[6] >= 0)
		{
			counter[6] -= Time.deltaTime;
			
			if(counter[6] < 3)
			{
				flashCounts[6] -= Time.deltaTime;
				
				if(flashCounts[6] <= 0)
				{
					flashCounts[6] = flashSpeed;
					if(icons[6].enabled == flash)
						icons[6].guiTexture.enabled = false;
					else
						icons[6].guiTexture.enabled = true;
				}

			}
			
			if(counter[6] <= 0)
			{
				icons[6].texture = null;
				
				updateBuffs(6);
			}
		}
		
		if(counter[7] >= 0)
		{
			counter[7] -= Time.deltaTime;
			
			if(counter[7] < 3)
			{
				flashCounts[7] -= Time.deltaTime;
				
				if(flashCounts[7] <= 0)
				{
					flashCounts[7] = flashSpeed;
					if(icons[7].enabled == flash)
						icons[7].guiTexture.enabled = false;
					else
						icons[7].guiTexture.enabled = true;
				}

			}
			
			if(counter[7] <= 0)
			{
				icons[7].texture = null;
				
			}
		}
	}
	
	/// <summary>
	/// Turns a buff id into a texture index and a duration in seconds; an id not listed here keeps
	/// texture 0 and a duration of 0.
	/// </summary>
	public void addBuff(int id)
	{
		int tex = 0;
		float duration = 0f;
		
		// Example: id 6 picks textures[1] for 20 seconds, and id 18 picks textures[8] for 180, so
		// textures needs at least nine entries.
		if(id == 2)
		{
			tex = 0;
			duration = 30f;
		}
		if(id == 6)
		{
			tex = 1;
			duration = 20f;
		}
		if(id == 7)
		{
			tex = 2;
			duration = 30f;
		}
		if(id == 5)
		{
			tex = 3;
			duration = 30f;
		}
		if(id == 11)
		{
			tex = 4;
			duration = 20f;
		}
		if(id == 3)
		{
			tex = 5;
			duration = 20f;
		}
		if(id == 4)
		{
			tex = 6;
			duration = 20f;
		}
		if(id == 17)
		{
			tex = 7;
			duration = 60f;
		}
		if(id == 18)
		{
			tex = 8;
			duration = 180f;
		}
		
		// When a slot already shows this texture, its counter restarts at the full duration
		// instead of adding to it, and the method returns without taking a second slot.
		for(var i=0;i<icons.Length;i++)
		{
			if(icons[i].texture == textures[tex])
			{
				if(i == 0)
					setBuffOne(duration);
				if(i == 1)
					setBuffTwo(duration);
				if(i == 2)
					setBuffThree(duration);
				if(i == 3)
					setBuffFour(duration);
				if(i == 4)
					setBuffFive(duration);
				if(i == 5)
					setBuffSix(duration);
				if(i == 6)
					setBuffSeven(duration);
				if(i == 7)
					setBuffEight(duration);
				
				return;
			}
		}
		
		// Otherwise the buff takes the leftmost empty slot; when all eight are filled, it is not
		// shown.
		for(var i=0;i<icons.Length;i++)
		{
			if(icons[i].texture == null)
			{
				icons[i].texture = textures[tex];
				
				if(i == 0)
					setBuffOne(duration);
				if(i == 1)
					setBuffTwo(duration);
				if(i == 2)
					setBuffThree(duration);
				if(i == 3)
					setBuffFour(duration);
				if(i == 4)
					setBuffFive(duration);
				if(i == 5)
					setBuffSix(duration);
				if(i == 6)
					setBuffSeven(duration);
				if(i == 7)
					setBuffEight(duration);
					
				break;
			}
		}
	}
	
	/// <summary>
	/// Each setBuff method shows one fixed slot and restarts its countdown at delay; the caller
	/// must already have set that slot's texture.
	/// </summary>
	public void setBuffOne(float delay)
	{
		icons[0].guiTexture.enabled = true;
		counter[0] = delay;
	}	
	
	public void setBuffTwo(float delay)
	{
		icons[1].guiTexture.enabled = true;
		counter[1] = delay;
	}
	
	public void setBuffThree(float delay)
	{
		icons[2].guiTexture.enabled = true;
		counter[2] = delay;
	}
	
	public void setBuffFour(float delay)
	{
		icons[3].guiTexture.enabled = true;
		counter[3] = delay;
	}
	
	public void setBuffFive(float delay)
	{
		icons[4].guiTexture.enabled = true;
		counter[4] = delay;
	}
	
	public void setBuffSix(float delay)
	{
		icons[5].guiTexture.enabled = true;
		counter[5] = delay;
	}
	
	public void setBuffSeven(float delay)
	{
		icons[6].guiTexture.enabled = true;
		counter[6] = delay;
	}
	
	public void setBuffEight(float delay)
	{
		icons[7].guiTexture.enabled = true;
		counter[7] = delay;
	}
	
	/// <summary>
	/// Moves each slot after point one place left, carrying its texture and remaining time and
	/// showing it, then empties the last slot. Example: when slot 2 expires, slot 3 becomes 2, and
	/// so on until slot 7 becomes 6, and slot 7 is cleared with a counter of 0.
	/// </summary>
	public void updateBuffs(int point)
	{
		for(var i=point;i<icons.Length-1;i++)
		{
			icons[i].texture = icons[i+1].texture;
			icons[i].guiTexture.enabled = true;
			
			counter[i] = counter[i+1];
		}
		
		icons[7].texture = null;
		counter[7] = 0;
	}
}
