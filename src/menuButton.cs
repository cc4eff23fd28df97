/*
 * Runs a menu button: pressing darkens its texture, and any left-button release restores it,
 * firing the flagged actions only if the pointer is still over the button.
 */
using System;
using UnityEngine;

[Serializable]
public class menuButton : MonoBehaviour
{
	public bool continueButton = false;

	public bool newGameButton = false;

	public bool optionsButton = false;

	public bool quitButton = false;

	public GameObject menu;

	public GameObject options;

	private bool over;

	public virtual void OnMouseEnter()
	{
		over = true;
	}

	public virtual void OnMouseExit()
	{
		over = false;
	}

	public virtual void OnMouseDown()
	{
		guiTexture.color = new Vector4(0.25f, 0.25f, 0.25f, 1f);
	}

	public virtual void Update()
	{
		// Release is polled globally, so dragging off before releasing resets the color without
		// firing; each set flag fires on its own.
		if (Input.GetMouseButtonUp(0))
		{
			guiTexture.color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
			if (over)
			{
				if (continueButton)
				{
					menu.BroadcastMessage("gotLoadGameButton", SendMessageOptions.DontRequireReceiver);
				}
				if (newGameButton)
				{
					menu.BroadcastMessage("gotNewGameButton", SendMessageOptions.DontRequireReceiver);
				}
				if (optionsButton)
				{
					// Options hides the menu by passing false to turnOffMenu, then shows the
					// options object.
					menu.BroadcastMessage("turnOffMenu", false, SendMessageOptions.DontRequireReceiver);
					options.BroadcastMessage("turnOnOptions", SendMessageOptions.DontRequireReceiver);
				}
				if (quitButton)
				{
					Application.Quit();
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
