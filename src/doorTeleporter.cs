/*
 * Lets the player stand in a door trigger and press up to be faded out, moved to the destination
 * door and faded back in. Entering shows a bobbing arrow and, for outside doors in game mode 1,
 * saves the player's position. doTeleport does the move as a coroutine and tells the generators
 * whether the player went indoors or outdoors.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class doorTeleporter : MonoBehaviour
{
	public GameObject destination;
	public GameObject arrow;
	public bool outsideDoor;
	public bool insideDoor;
	private bool arrowOn;
	private bool mobilePressed;
	private bool isTeleporting;
	public void Start()
	{
		// The door's own mesh stays hidden and only the arrow is ever shown.
		renderer.enabled = false;
		arrow.renderer.enabled = false;
	}

	public void Update()
	{
		if ((arrowOn))
		{
			// The arrow bobs around height 1.5 by up to 1/6.
			float arrowY = 1.5f + (Mathf.Sin((8 * Time.time)) / 6);
			arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrowY, arrow.transform.localPosition.z);
		}
	}

	public void OnTriggerStay(Collider other)
	{
		// Doors respond only when the time scale is exactly 1.
		if ((Time.timeScale == 1))
		{
			if ((Input.GetButtonDown("key1down") || (Input.GetAxis("p1vertical") > 0.75f)))
			{
				// isTeleporting keeps a held stick from starting a teleport each step of the wait.
				if (((other.tag == "Player") || (other.tag == "invisible")) && !isTeleporting)
				{
					StartCoroutine(doTeleport(other.gameObject));
				}
			}
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if (((other.tag == "Player") || (other.tag == "invisible")))
		{
			arrowOn = true;
			arrow.renderer.enabled = true;
			if ((outsideDoor))
			{
				int saveNum = PlayerPrefs.GetInt("saveNum");
				int gameMode = PlayerPrefs.GetInt("gameMode" + saveNum);
				if ((gameMode == 1))
				{
					// The last player position and block are copied into the save point, as
					// deerStatue does.
					PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
					PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
					PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
					GameObject gui;
					gui = GameObject.Find("GUI");
					gui.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (((other.tag == "Player") || (other.tag == "invisible")))
		{
			arrowOn = false;
			arrow.renderer.enabled = false;
		}
	}

	public IEnumerator doTeleport(GameObject other)
	{
		isTeleporting = true;
		GameObject fader;
		fader = GameObject.Find("GUI/essenceFader");
		GameObject cam;
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		GameObject generator;
		generator = GameObject.Find("Generators");
		// The fade and the broadcasts go out first, and the move waits 0.375 seconds so it follows
		// the fade-in.
		fader.SendMessage("fastFadeIn", SendMessageOptions.DontRequireReceiver);
		other.BroadcastMessage("usedDoor", SendMessageOptions.DontRequireReceiver);
		if ((insideDoor))
		{
			generator.BroadcastMessage("wentOutdoors", SendMessageOptions.DontRequireReceiver);
		}
		if ((outsideDoor))
		{
			generator.BroadcastMessage("wentIndoors", SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(0.375f);
		// The player is placed one unit above the destination, and the camera is snapped to the
		// player's x and y while keeping its own z.
		other.transform.position = destination.transform.position + new Vector3(0, 1, 0);
		cam.transform.position = new Vector3(other.transform.position.x, cam.transform.position.y, cam.transform.position.z);
		cam.transform.position = new Vector3(cam.transform.position.x, other.transform.position.y, cam.transform.position.z);
		fader.SendMessage("fastFadeOut", SendMessageOptions.DontRequireReceiver);
		// Clearing the flag lets the next press start another teleport.
		isTeleporting = false;
	}
}
