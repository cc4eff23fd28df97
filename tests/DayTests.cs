/*
 * Builds the level's sky and the GUI day text, then runs the clock through an evening, a level
 * reload at night and the next morning. The sky has a dayNightCycle with a 240 s day, a sun and an
 * inverted moon 20 below it, stars, a shadow light and two sky lights. Level is hooked to
 * levelLoaded, so a reload rebuilds the sky and the checks continue against the new objects.
 */
using UnityEngine;
using Xunit;

public class DayTests : Scene
{
	/// <summary>
	/// Kept as fields because Level reassigns them on each reload, and the assertions must read the
	/// rebuilt objects.
	/// </summary>
	GUIText day;
	Light shadow, sunLight, moonLight;
	GameObject sunBody, moonBody, starSky;

	// The level's sky, holding the clock over the sun, moon, stars, lights and fog, and the GUI's day text.
	void Level()
	{
		GameObject gui = Make("GUI");
		dayGUIFader f = Make("Day", gui.transform, typeof(GUIText), typeof(dayGUIFader)).GetComponent<dayGUIFader>();
		f.blackText = Make("Day Shadow", gui.transform, typeof(GUIText)).guiText;
		day = f.guiText;
		GameObject sky = Make("Sky", null, typeof(dayNightCycle), typeof(morningFog));
		// Hours follow from this length: after 180 s of play from hour 0, startTime2 is 18 (180 /
		// 240 × 24).
		sky.GetComponent<dayNightCycle>().dayLength = 240;
		sunBody = Make("Sun", sky.transform, typeof(sun));
		moonBody = Make("Moon", sky.transform, typeof(sun));
		moonBody.GetComponent<sun>().invert = true;
		moonBody.transform.localPosition = new Vector3(0, -20, 0);
		starSky = Make("Stars", sky.transform, typeof(MeshRenderer), typeof(stars));
		shadow = Make("Shadow", sky.transform, typeof(Light), typeof(shadowAnimator)).light;
		sunLight = Make("Sun Light", sunBody.transform, typeof(Light), typeof(skyLightsAnimator)).light;
		sunLight.GetComponent<skyLightsAnimator>().sun = true;
		moonLight = Make("Moon Light", moonBody.transform, typeof(Light), typeof(skyLightsAnimator)).light;
		moonLight.GetComponent<skyLightsAnimator>().moon = true;
	}

	[Fact]
	public void TheClockTurnsDayToNightAndBackAndKeepsTheHour()
	{
		// A new game in slot 2, as menuManager.newGame leaves it.
		PlayerPrefs.SetInt("saveNum", 2);
		PlayerPrefs.SetFloat("startTime2", 0);
		PlayerPrefs.SetInt("days2", 0);
		// Subscribing before the first build means LoadLevel below calls Level again and fresh sky
		// objects replace the old ones.
		Engine.levelLoaded += level => Level();
		Level();
		Run(4);
		Assert.Equal("Day 1", day.text);
		Assert.Equal(1, PlayerPrefs.GetInt("days2"));
		Assert.True(day.color.a > 0.9f);
		// A fog end distance under 110 shows the morning fog is active at the start of day 1.
		Assert.True(RenderSettings.fogEndDistance < 110);

		Run(176);
		Assert.Equal(18, PlayerPrefs.GetFloat("startTime2"), 1);
		Assert.Equal(0.4f, shadow.intensity, 2);
		Assert.Equal(0, sunLight.intensity, 2);
		Assert.Equal(1.5f, moonLight.intensity, 2);
		Assert.Equal(0.5f, starSky.renderer.material.color.a, 1);
		Assert.True(sunBody.transform.localPosition.y < -10);
		Assert.True(moonBody.transform.localPosition.y > 10);

		// The level loads again at night: the lights start from the kept hour and no day is added.
		Application.LoadLevel("mainLevel");
		Run(1);
		Assert.Equal(0.4f, shadow.intensity, 2);
		Assert.Equal(1.5f, moonLight.intensity, 2);
		Assert.Equal("", day.text);
		Assert.True(moonBody.transform.localPosition.y > 10);

		// 120 s more carries the clock from hour 18 past midnight to hour 30, which is 6 of the
		// next day, so Day 2 is shown and days2 becomes 2.
		Run(120);
		Assert.Equal("Day 2", day.text);
		Assert.Equal(2, PlayerPrefs.GetInt("days2"));
		Assert.Equal(0.25f, shadow.intensity, 2);
		Assert.Equal(2.5f, sunLight.intensity, 2);
		Assert.Equal(0, moonLight.intensity, 2);
		Assert.True(starSky.renderer.material.color.a < 0.5f);
		Assert.True(sunBody.transform.localPosition.y > 10);
	}
}
