/*
 * Tracks a dark and a light karma score for the current save slot. It loads both from PlayerPrefs
 * on start and writes them back after each change. Both add methods keep the two scores summing to
 * at most 100 by taking any excess from the opposite score. They then call updateStatus, which
 * turns the difference into an alignment title and resizes two bars that grow outward from a
 * central gap.
 */
using System;
using UnityEngine;

[Serializable]
public class karmaManager : MonoBehaviour
{
	public GUITexture darkBar;

	public GUITexture lightBar;

	public GUIText alignmentStatus;

	private float darkKarma;

	private float lightKarma;

	private int saveNum;

	public virtual void Start()
	{
		// The slot number is the key suffix, so slot 2 reads darkKarma2 and lightKarma2; a missing
		// key yields 0.
		saveNum = PlayerPrefs.GetInt("saveNum");
		darkKarma = PlayerPrefs.GetFloat("darkKarma" + saveNum);
		lightKarma = PlayerPrefs.GetFloat("lightKarma" + saveNum);
		updateStatus();
	}

	public virtual void Update()
	{
	}

	public virtual void addLightKarma(float amount)
	{
		lightKarma += amount;
		float total = darkKarma + lightKarma;
		// Excess over 100 comes out of dark karma: dark 30, light 60, adding 20 gives light 80 and
		// total 110, so dark drops to 20.
		if (!(total <= 100f))
		{
			darkKarma -= total - 100f;
		}
		// If light alone passes 100, the step above would push dark below zero, so both are pinned
		// to the extremes.
		if (!(lightKarma <= 100f))
		{
			lightKarma = 100f;
			darkKarma = 0f;
		}
        PlayerPrefs.SetFloat("darkKarma" + saveNum, darkKarma);
        PlayerPrefs.SetFloat("lightKarma" + saveNum, lightKarma);
		updateStatus();
	}

	public virtual void addDarkKarma(float amount)
	{
		darkKarma += amount;
		float total = darkKarma + lightKarma;
		if (!(total <= 100f))
		{
			lightKarma -= total - 100f;
		}
		// Mirrors addLightKarma: the excess comes out of light karma, and dark above 100 pins dark
		// to 100 and light to 0.
		if (!(darkKarma <= 100f))
		{
			darkKarma = 100f;
			lightKarma = 0f;
		}
        PlayerPrefs.SetFloat("darkKarma" + saveNum, darkKarma);
        PlayerPrefs.SetFloat("lightKarma" + saveNum, lightKarma);
		updateStatus();
	}

	public virtual void updateStatus()
	{
		// Balance runs from -100 (all dark) to 100 (all light); each title covers a 12.5-wide band
		// open at both ends, and only exactly zero gives Neutral.
		float balance = -darkKarma + lightKarma;
		if (!(balance >= -87.5f) && !(balance <= -100f))
		{
			alignmentStatus.guiText.text = "Evil";
		}
		if (!(balance >= -75f) && !(balance <= -87.5f))
		{
			alignmentStatus.guiText.text = "Ruthless";
		}
		if (!(balance >= -62.5f) && !(balance <= -75f))
		{
			alignmentStatus.guiText.text = "Merciless";
		}
		if (!(balance >= -50f) && !(balance <= -62.5f))
		{
			alignmentStatus.guiText.text = "Malicious";
		}
		if (!(balance >= -37.5f) && !(balance <= -50f))
		{
			alignmentStatus.guiText.text = "Corrupt";
		}
		if (!(balance >= -25f) && !(balance <= -37.5f))
		{
			alignmentStatus.guiText.text = "Sinful";
		}
		if (!(balance >= -12.5f) && !(balance <= -25f))
		{
			alignmentStatus.guiText.text = "Immoral";
		}
		if (!(balance >= 0f) && !(balance <= -12.5f))
		{
			alignmentStatus.guiText.text = "Deviant";
		}
		if (balance == 0f)
		{
			alignmentStatus.guiText.text = "Neutral";
		}
		if (!(balance >= 12.5f) && !(balance <= 0f))
		{
			alignmentStatus.guiText.text = "Kind";
		}
		if (!(balance >= 25f) && !(balance <= 12.5f))
		{
			alignmentStatus.guiText.text = "Benevolent";
		}
		if (!(balance >= 37.5f) && !(balance <= 25f))
		{
			alignmentStatus.guiText.text = "Merciful";
		}
		if (!(balance >= 50f) && !(balance <= 37.5f))
		{
			alignmentStatus.guiText.text = "Healer";
		}
		if (!(balance >= 62.5f) && !(balance <= 50f))
		{
			alignmentStatus.guiText.text = "Spiritual";
		}
		if (!(balance >= 75f) && !(balance <= 62.5f))
		{
			alignmentStatus.guiText.text = "Angelic";
		}
		if (!(balance >= 87.5f) && !(balance <= 75f))
		{
			alignmentStatus.guiText.text = "Divine";
		}
		if (!(balance >= 100f) && !(balance <= 87.5f))
		{
			alignmentStatus.guiText.text = "Godly";
		}
		// Karma 100 gives width 0.1325; centering the bar half its width left of -0.015 keeps its
		// right edge fixed there, so it grows leftward (x = -0.08125 at 100).
		float darkWidth = 0.001325f * darkKarma;
		Vector3 localScale = darkBar.transform.localScale;
		localScale.x = darkWidth;
		darkBar.transform.localScale = localScale;
		float darkX = -0.015f - darkBar.transform.localScale.x / 2f;
		Vector3 localPosition = darkBar.transform.localPosition;
		localPosition.x = darkX;
		darkBar.transform.localPosition = localPosition;
		float lightWidth = 0.001325f * lightKarma;
		Vector3 localScale2 = lightBar.transform.localScale;
		localScale2.x = lightWidth;
		lightBar.transform.localScale = localScale2;
		// The light bar's left edge stays at 0.012, so it grows rightward.
		float lightX = 0.012f + lightBar.transform.localScale.x / 2f;
		Vector3 localPosition2 = lightBar.transform.localPosition;
		localPosition2.x = lightX;
		lightBar.transform.localPosition = localPosition2;
	}

	public virtual void Main()
	{
	}
}
