/*
 * Makes the object a horizontal slider dragged by mouse. A drag starts only when pressing over its
 * collider and ends on any release.
 */
using System;
using UnityEngine;

[Serializable]
public class volumeMouse : MonoBehaviour
{
	private bool over;

	private bool draggingVolume;

	public virtual void OnMouseEnter()
	{
		this.over = true;
	}

	public virtual void OnMouseExit()
	{
		this.over = false;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0) && this.over)
		{
			this.draggingVolume = true;
		}
		if (Input.GetMouseButtonUp(0))
		{
			this.draggingVolume = false;
		}
		if (this.draggingVolume)
		{
			Vector3 position = this.transform.position;
			// x is the cursor's fraction of screen width, e.g. 200 px of 1000 gives 0.2.
			position.x = Input.mousePosition.x / Screen.width;
			this.transform.position = position;
			// The range is clamped to 0.3875–0.6125, so 0.2 becomes 0.3875.
			if (Input.mousePosition.x / Screen.width < 0.3875f)
			{
				position = this.transform.position;
				position.x = 0.3875f;
				this.transform.position = position;
			}
			if (Input.mousePosition.x / Screen.width > 0.6125f)
			{
				position = this.transform.position;
				position.x = 0.6125f;
				this.transform.position = position;
			}
		}
	}
}
