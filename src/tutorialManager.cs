/*
 * Shows two-line tutorial hints over a box texture and fades them in and out. setTutorial locks
 * canFade, optionally waits type.y seconds, picks text by type.x and the saved control scheme,
 * then sets fadeIn. Update raises alpha until the box reaches 0.5, setFadeOut waits 5 s, then
 * Update lowers alpha until the box reaches 0 and unlocks canFade. Some types queue a follow-up
 * hint that starts 6 s later, and forceOff clears all state at once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class tutorialManager : MonoBehaviour
{
	public GUIText line1;
	public GUIText line2;

	private bool fadeIn;

	private bool fadeOut;

	private bool canFade;

	public tutorialManager()
	{
		this.canFade = true;
	}

	public virtual void Start()
	{
		// When tutorialSet is 1 the whole object is deactivated, so Update never runs.
		if (PlayerPrefs.GetInt("tutorialSet") == 1)
		{
			this.gameObject.SetActive(false);
		}
	}

	public virtual void Update()
	{
		if (this.fadeIn)
		{
			Color boxColor = this.guiTexture.color;
			// From alpha 0 the box reaches 0.5 in about 0.33 s, while line1 rises twice as fast
			// and reaches about 1 in the same time.
			boxColor.a = this.guiTexture.color.a + Time.deltaTime * 1.5f;
			this.guiTexture.color = boxColor;
			Color line1Color = this.line1.guiText.color;
			line1Color.a = this.line1.guiText.color.a + Time.deltaTime * 3;
			this.line1.guiText.color = line1Color;
			Color line2Color = this.line2.guiText.color;
			// line2 copies line1's alpha so both lines always fade together.
			line2Color.a = this.line1.guiText.color.a;
			this.line2.guiText.color = line2Color;
			if (this.guiTexture.color.a >= 0.5f)
			{
				this.fadeIn = false;
				this.StartCoroutine(this.setFadeOut());
			}
		}
		if (this.fadeOut)
		{
			Color boxColor = this.guiTexture.color;
			boxColor.a = this.guiTexture.color.a - Time.deltaTime * 1.5f;
			this.guiTexture.color = boxColor;
			Color line1Color = this.line1.guiText.color;
			line1Color.a = this.line1.guiText.color.a - Time.deltaTime * 3;
			this.line1.guiText.color = line1Color;
			Color line2Color = this.line2.guiText.color;
			line2Color.a = this.line1.guiText.color.a;
			this.line2.guiText.color = line2Color;
			// A full cycle takes about 0.33 + 5 + 0.33 ≈ 5.7 s, so canFade is true again before a
			// follow-up queued 6 s earlier calls setTutorial.
			if (this.guiTexture.color.a <= 0)
			{
				this.fadeOut = false;
				this.canFade = true;
			}
		}
	}

	public virtual IEnumerator setTutorial(Vector2 type)
	{
		// type.x of 0 is ignored, and a call made while a hint is showing is dropped because
		// canFade is still false.
		if (this.canFade && type.x != 0)
		{
			// Locked before the delay, so a second call in the same delay window is dropped.
			this.canFade = false;
			if (type.y != 0)
			{
				yield return new WaitForSeconds(type.y);
			}
			int usingController = PlayerPrefs.GetInt("usingController");
			if (type.x == 1)
			{
				// Queued before this hint fades in, so hint 6 follows 6 s after hint 5 begins.
				this.prePrepTutorial(5);
				if (usingController == 1)
				{
					this.line1.guiText.text = "Press Y to open inventory";
				}
				else
				{
					this.line1.guiText.text = "Press Tab to open inventory";
				}
				this.line2.guiText.text = "and manage items and powers.";
			}
			if (type.x == 2)
			{
				this.line1.guiText.text = "To attack, move toward an";
				if (usingController == 1)
				{
					this.line2.guiText.text = "enemy and press the X Button.";
				}
				else
				{
					this.line2.guiText.text = "enemy and press spacebar.";
				}
			}
			if (type.x == 3)
			{
				if (usingController == 1)
				{
					this.line1.guiText.text = "Press down on controller to";
				}
				else
				{
					this.line1.guiText.text = "Press down arrow or S to";
				}
				this.line2.guiText.text = "eat food and replenish hunger.";
			}
			if (type.x == 4)
			{
				if (usingController == 1)
				{
					this.line1.guiText.text = "Press down on controller to";
				}
				else
				{
					this.line1.guiText.text = "Press down arrow or S to";
				}
				this.line2.guiText.text = "interact with others.";
			}
			if (type.x == 5)
			{
				this.prePrepTutorial(6);
				this.line1.guiText.text = "Assign items and powers to 1-6";
				this.line2.guiText.text = "slots in inventory.";
			}
			if (type.x == 6)
			{
				if (usingController == 1)
				{
					this.line1.guiText.text = "Use bumpers to select items";
				}
				else
				{
					this.line1.guiText.text = "Press 1-6 to select items and";
				}
				if (usingController == 1)
				{
					this.line2.guiText.text = "and powers. Press B to use.";
				}
				else
				{
					this.line2.guiText.text = "powers. Press Shift to use.";
				}
			}
			if (type.x == 7)
			{
				this.prePrepTutorial(8);
				this.line1.guiText.text = "You respawn as the baby if you";
				this.line2.guiText.text = "die! Keep them alive!";
			}
			if (type.x == 8)
			{
				if (usingController == 1)
				{
					this.line1.guiText.text = "Press down with controller next";
				}
				else
				{
					this.line1.guiText.text = "Press down arrow or S next";
				}
				this.line2.guiText.text = "to a baby to make them sit.";
			}
			if (type.x == 9)
			{
				this.prePrepTutorial(10);
				this.line1.guiText.text = "Assign powers to one of the";
				this.line2.guiText.text = "assign slots in inventory.";
			}
			if (type.x == 10)
			{
				if (usingController == 1)
				{
					this.line1.guiText.text = "Use bumpers to select powers,";
				}
				else
				{
					this.line1.guiText.text = "Press 1-6 to select powers,";
				}
				if (usingController == 1)
				{
					this.line2.guiText.text = "then Press B to use.";
				}
				else
				{
					this.line2.guiText.text = "then press Shift to use.";
				}
			}
			if (type.x == 11)
			{
				this.line1.guiText.text = "You found your first relic!";
				this.line2.guiText.text = "These can be placed in altars.";
			}
			// A nonzero type.x outside 1–11 still fades in, reusing the previous text.
			this.fadeIn = true;
		}
	}

	public virtual IEnumerator setFadeOut()
	{
		yield return new WaitForSeconds(5f);
		this.fadeOut = true;
	}

	/// <summary>
	/// Zeroes all three alphas immediately and unlocks canFade so the next setTutorial is accepted.
	/// </summary>
	public virtual void forceOff()
	{
		this.fadeIn = false;
		this.fadeOut = false;
		this.canFade = true;
		Color boxColor = this.guiTexture.color;
		boxColor.a = 0;
		this.guiTexture.color = boxColor;
		Color line1Color = this.line1.guiText.color;
		line1Color.a = 0;
		this.line1.guiText.color = line1Color;
		Color line2Color = this.line2.guiText.color;
		line2Color.a = 0;
		this.line2.guiText.color = line2Color;
	}

	public virtual void prePrepTutorial(int type)
	{
		this.StartCoroutine(this.prepPostTutorial(type));
	}

	public virtual IEnumerator prepPostTutorial(int type)
	{
		yield return new WaitForSeconds(6f);
		this.StartCoroutine(this.setTutorial(new Vector2(type, 0)));
	}
}
