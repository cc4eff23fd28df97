/*
 * Builds the options screen's objects by hand, moves down two rows with the key bindings and
 * toggles the row it lands on, expecting bloomSet stored as 1 and the unchecked texture. It then
 * loads the main level and checks that the stored setting turns off only the bloom effect on a
 * freshly made camera.
 */
using UnityEngine;
using Xunit;

public class OptionsTests : Scene
{
	/// <summary>The menu scene's options screen, rows under it, shown as menuManager shows it.</summary>
	static optionsManager Options()
	{
		GameObject root = Make("Options", null, typeof(GUITexture), typeof(optionsManager));
		optionsManager o = root.GetComponent<optionsManager>();
		// Each call of these local factories adds a new child of the options root, so every label
		// and checkbox field gets its own object.
		GUIText T() { return Make("Label", root.transform, typeof(GUIText)).guiText; }
		GUITexture X() { return Make("Box", root.transform, typeof(GUITexture)).guiTexture; }
		o.shadows = T(); o.shadowBox = X(); o.dof = T(); o.dofBox = X(); o.bloom = T(); o.bloomBox = X(); o.sunshafts = T(); o.sunshaftsBox = X();
		o.contrast = T(); o.contrastBox = X(); o.vignette = T(); o.vignetteBox = X(); o.grain = T(); o.grainBox = X(); o.tutorial = T(); o.tutorialBox = X();
		o.volumeText = T(); o.volumeBg = X(); o.volumeSlider = X(); o.back = X();
		o.cam = Make("Camera", null, typeof(settingsManager)); o.menu = Make("Menu"); o.checkOn = new Texture(); o.checkOff = new Texture();
		// One short run lets the components start before the show message is broadcast to the root
		// and its children.
		Run(0.1f);
		root.BroadcastMessage("turnOnOptions");
		return o;
	}

	static void Press(string button, int times = 1)
	{
		for (int i = 0; i < times; i++) { Input.SetButton(button, true); Run(0.05f); Input.SetButton(button, false); Run(0.05f); }
	}

	[Fact]
	public void BloomTurnedOffByKeysIsOffInPlay()
	{
		QualitySettings.SetQualityLevel(3);
		optionsManager o = Options();
		Press("key1down", 2);
		Press("key1skill");
		Assert.Equal(1, PlayerPrefs.GetInt("bloomSet"));
		Assert.Same(o.checkOff, o.bloomBox.texture);
		Behaviour bloom = null, shafts = null;
		Engine.levelLoaded += level =>
		{
			GameObject cam = Make("Main Camera", null, typeof(settingsManager), typeof(FastBloom), typeof(SunShafts));
			bloom = (Behaviour)cam.GetComponent(typeof(FastBloom));
			shafts = (Behaviour)cam.GetComponent(typeof(SunShafts));
		};
		Application.LoadLevel("mainLevel");
		Run(0.1f);
		Assert.False(bloom.enabled);
		Assert.True(shafts.enabled);
	}
}
