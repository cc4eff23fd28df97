/*
 * Plays a scripted camera sequence. Each cameraSetup entry gives a 1-based camera number in x and
 * a hold time in seconds in y. Start shows the first entry with no fade. Each doSwitch after that
 * darkens the fader to half alpha, swaps cameras, fades back out and holds. It then sets changeCam
 * so that Update starts the next switch, until the last entry.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cameraSwitch : MonoBehaviour
{
	public GameObject[] cameras;
	public GUITexture fader;
	public float fadeSpeed = 1f;
	/// <summary>
	/// Index of the current cameraSetup entry; shared by Start, doSwitch and Update.
	/// </summary>
	private int i = 0;
	public Vector2[] cameraSetup;
	private bool fadeIn;
	private bool fadeOut = true;
	private bool changeCam;
	IEnumerator Start()
	{
		for (int j=0; j<cameras.Length;j++)
		{
			cameras[j].animation.Stop();
		}
		fadeOut = true;
		cameras[0].animation.Play();
		setCamera(cameraSetup[i].x);
		yield return new WaitForSeconds(cameraSetup[i].y);
		if (i<cameraSetup.Length-1)
		{
		i++;
		StartCoroutine(this.doSwitch());
		}
	}
	
	void Update()
	{
		if (fadeIn)
		{
		Color colorTemp = fader.guiTexture.color;
		// Alpha changes by 0.5 per fadeSpeed seconds, so going from 0 to the 0.5 cap takes exactly
		// fadeSpeed seconds, which matches the wait in doSwitch.
		colorTemp.a += Time.deltaTime/2/fadeSpeed;
		fader.guiTexture.color = colorTemp;
		if (fader.guiTexture.color.a>0.5f)
		{
		colorTemp = fader.guiTexture.color;
		colorTemp.a = 0.5f;
		fader.guiTexture.color = colorTemp;
		fadeIn = false;
		}
		}
		if (fadeOut)
		{
		Color colorTemp = fader.guiTexture.color;
		colorTemp.a -= Time.deltaTime/2/fadeSpeed;
		fader.guiTexture.color = colorTemp;
		if (fader.guiTexture.color.a<=0)
		{
		colorTemp = fader.guiTexture.color;
		colorTemp.a = 0;
		fader.guiTexture.color = colorTemp;
		fadeOut = false;
		}
		}
		if (changeCam)
		{
		changeCam = false;
		StartCoroutine(this.doSwitch());
		}
	}
	IEnumerator doSwitch()
	{
		fadeIn = true;
		// Waits out the fade-in so the cut happens while the screen is half dark.
		yield return new WaitForSeconds(fadeSpeed);
        setCamera(cameraSetup[i].x);
		fadeOut = true;
		yield return new WaitForSeconds(cameraSetup[i].y);
		if (i<cameraSetup.Length-1)
		{
		i++;
		changeCam = true;
		}
}
	public void setCamera(float cam)
	{
        for (int j = 0; j < cameras.Length; j++)
        {
            // Camera numbers start at 1, so an x value of 2 enables cameras[1] and restarts its
            // animation.
            if (j != cam - 1)
            {
                cameras[j].camera.enabled = false;
            }
            else
            {
                cameras[j].camera.enabled = true;
                cameras[j].animation.Play();

            }
        }
    }
}
