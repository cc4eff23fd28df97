using System;
using Boo.Lang.Runtime;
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
		// The slot index picks which stored pair of karma values this component reads and writes,
		// so each save slot keeps its own balance.
		saveNum = PlayerPrefs.GetInt("saveNum");
		darkKarma = PlayerPrefs.GetFloat(RuntimeServices.op_Addition("darkKarma", saveNum));
		lightKarma = PlayerPrefs.GetFloat(RuntimeServices.op_Addition("lightKarma", saveNum));
		updateStatus();
	}

	public virtual void Update()
	{
	}

	public virtual void addLightKarma(float amount)
	{
		lightKarma += amount;
		float num = darkKarma + lightKarma;
		// When the two sides together exceed 100, the overflow is taken from dark karma. For
		// example, dark 70 and light 40 after adding 10 gives 110, so dark drops to 60.
		if (!(num <= 100f))
		{
			darkKarma -= num - 100f;
		}
		// If light alone passes 100, it is capped at 100 and dark is zeroed, so the total stays at
		// most 100.
		if (!(lightKarma <= 100f))
		{
			lightKarma = 100f;
			darkKarma = 0f;
		}
        PlayerPrefs.SetFloat(RuntimeServices.op_Addition("darkKarma", saveNum), darkKarma);
        PlayerPrefs.SetFloat(RuntimeServices.op_Addition("lightKarma", saveNum), lightKarma);
		updateStatus();
	}

	public virtual void addDarkKarma(float amount)
	{
		darkKarma += amount;
		float num = darkKarma + lightKarma;
		// This mirrors addLightKarma, with the overflow taken from light karma instead.
		if (!(num <= 100f))
		{
			lightKarma -= num - 100f;
		}
		if (!(darkKarma <= 100f))
		{
			darkKarma = 100f;
			lightKarma = 0f;
		}
        PlayerPrefs.SetFloat(RuntimeServices.op_Addition("darkKarma", saveNum), darkKarma);
        PlayerPrefs.SetFloat(RuntimeServices.op_Addition("lightKarma", saveNum), lightKarma);
		updateStatus();
	}

	public virtual void updateStatus()
	{
		// Balance runs from -100 (all dark) to +100 (all light). Each title covers a 12.5-wide
		// band with open ends, so exact band edges other than 0 match no branch and keep the
		// previous text.
		float num = -darkKarma + lightKarma;
		if (!(num >= -87.5f) && !(num <= -100f))
		{
			alignmentStatus.guiText.text = "Evil";
		}
		if (!(num >= -75f) && !(num <= -87.5f))
		{
			alignmentStatus.guiText.text = "Ruthless";
		}
		if (!(num >= -62.5f) && !(num <= -75f))
		{
			alignmentStatus.guiText.text = "Merciless";
		}
		if (!(num >= -50f) && !(num <= -62.5f))
		{
			alignmentStatus.guiText.text = "Malicious";
		}
		if (!(num >= -37.5f) && !(num <= -50f))
		{
			alignmentStatus.guiText.text = "Corrupt";
		}
		if (!(num >= -25f) && !(num <= -37.5f))
		{
			alignmentStatus.guiText.text = "Sinful";
		}
		if (!(num >= -12.5f) && !(num <= -25f))
		{
			alignmentStatus.guiText.text = "Immoral";
		}
		if (!(num >= 0f) && !(num <= -12.5f))
		{
			alignmentStatus.guiText.text = "Deviant";
		}
		if (num == 0f)
		{
			alignmentStatus.guiText.text = "Neutral";
		}
		if (!(num >= 12.5f) && !(num <= 0f))
		{
			alignmentStatus.guiText.text = "Kind";
		}
		if (!(num >= 25f) && !(num <= 12.5f))
		{
			alignmentStatus.guiText.text = "Benevolent";
		}
		if (!(num >= 37.5f) && !(num <= 25f))
		{
			alignmentStatus.guiText.text = "Merciful";
		}
		if (!(num >= 50f) && !(num <= 37.5f))
		{
			alignmentStatus.guiText.text = "Healer";
		}
		if (!(num >= 62.5f) && !(num <= 50f))
		{
			alignmentStatus.guiText.text = "Spiritual";
		}
		if (!(num >= 75f) && !(num <= 62.5f))
		{
			alignmentStatus.guiText.text = "Angelic";
		}
		if (!(num >= 87.5f) && !(num <= 75f))
		{
			alignmentStatus.guiText.text = "Divine";
		}
		if (!(num >= 100f) && !(num <= 87.5f))
		{
			alignmentStatus.guiText.text = "Godly";
		}
		// At 100 karma a bar is 0.1325 wide.
		float f = 0.001325f * darkKarma;
		Vector3 localScale = darkBar.transform.localScale;
		localScale.x = f;
		darkBar.transform.localScale = localScale;
		// The dark bar is shifted left by half its width so its right edge stays fixed at -0.015
		// and it grows leftward.
		float num2 = -0.015f - darkBar.transform.localScale.x / 2f;
		Vector3 localPosition = darkBar.transform.localPosition;
		localPosition.x = num2;
		darkBar.transform.localPosition = localPosition;
		float f2 = 0.001325f * lightKarma;
		Vector3 localScale2 = lightBar.transform.localScale;
		localScale2.x = f2;
		lightBar.transform.localScale = localScale2;
		// The light bar's left edge stays at 0.012, so it grows rightward.
		float num3 = 0.012f + lightBar.transform.localScale.x / 2f;
		Vector3 localPosition2 = lightBar.transform.localPosition;
		localPosition2.x = num3;
		lightBar.transform.localPosition = localPosition2;
	}

	public virtual void Main()
	{
	}
}
