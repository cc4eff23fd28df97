/*
 * Tests for the character-choice screen, cutscene camera switching, parallax layers and the world
 * music manager. Music builds a music manager with two 60 s songs and a boss song, then waits
 * until a world song is playing, so each music test starts from that state. Press holds a button
 * for 0.1 s and then releases it.
 */
using UnityEngine;
using Xunit;

public class CutsceneTests : Scene
{
	static void Press(string button) { Input.SetButton(button, true); Run(0.1f); Input.SetButton(button, false); }

	/// <summary>The world's "Music" object, its songs playing after a second.</summary>
	static musicManager Music()
	{
		musicManager m = Make("Music", null, typeof(AudioSource), typeof(musicManager)).GetComponent<musicManager>();
		m.songs = new[] { new AudioClip { length = 60 }, new AudioClip { length = 60 } };
		m.bossSong = new AudioClip();
		m.startDelay = 1;
		// With a start delay of 1 s, 1.5 s is enough for the first world song to have started.
		Run(1.5f);
		Assert.Contains(m.audio.clip, m.songs);
		Assert.True(m.audio.isPlaying);
		return m;
	}

	[Fact]
	public void ChoosingTheDeerByKeysGoesBackToTheWorldAsAnOldDeerWhereBossMusicSwitches()
	{
		// Slot 2 is active, so the choice is expected to land in keys ending in 2 (deerType2,
		// gameFinished2).
		PlayerPrefs.SetInt("saveNum", 2);
		choiceManager cm = Make("Choice", null, typeof(choiceManager)).GetComponent<choiceManager>();
		cm.deerBlock = Make("DeerBlock", null, typeof(MeshRenderer));
		cm.deerBlock.transform.position = new Vector3(-3, 0, 0);
		cm.humanBlock = Make("HumanBlock", null, typeof(MeshRenderer));
		cm.human = Make("Human", null, typeof(MeshRenderer), typeof(delayFade));
		cm.human.GetComponent<delayFade>().waitForMessage = true;
		cm.cam = Make("Camera", null, typeof(chooseCamera));
		// The camera is given the deer block, which sits at x -3; after the choice it is expected
		// to move to between x -3 and -2.
		cm.cam.GetComponent<chooseCamera>().deerBlock = cm.deerBlock;
		cm.fader = Make("Fader", null, typeof(GUITexture), typeof(chooseFader));
		cm.fader.guiTexture.color = Color.clear;

		Run(8.1f);
		Press("key1left");
		Press("key1skill");
		Assert.Equal(5, PlayerPrefs.GetInt("deerType2"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameFinished2"));
		Run(2);
		Assert.Null(GameObject.Find("Human"));
		Assert.InRange(cm.cam.transform.position.x, -3, -2);
		Run(2.5f);
		Assert.Equal("mainLevel", Application.loadedLevelName);

		musicManager m = Music();
		m.SendMessage("startBossSong");
		Run(1);
		// One second into the boss song the volume has reached about 0.5; 4 s later the boss song
		// plays looped at full volume.
		Assert.Equal(0.5f, m.audio.volume, 1);
		Run(4);
		Assert.Same(m.bossSong, m.audio.clip);
		Assert.True(m.audio.loop && m.audio.isPlaying && m.audio.volume == 1);
		m.SendMessage("stopBossSong");
		// After stopBossSong a world song plays again, not looped, at full volume.
		Run(5);
		Assert.Contains(m.audio.clip, m.songs);
		Assert.False(m.audio.loop);
		Assert.Equal(1, m.audio.volume);
	}

	[Fact]
	public void ACutsceneOfOneShotHoldsItsCameraUnfaded()
	{
		cameraSwitch s = Make("Cutscene", null, typeof(cameraSwitch)).GetComponent<cameraSwitch>();
		s.cameras = new[] { Make("Shot", null, typeof(Camera), typeof(Animation)) };
		s.fader = Make("Fader", null, typeof(GUITexture)).guiTexture;
		// A single camera setup, so there is only one shot: after 5 s its camera stays enabled and
		// the fader stays fully transparent.
		s.cameraSetup = new[] { new Vector2(1, 2) };
		Run(5);
		Assert.True(s.cameras[0].camera.enabled);
		Assert.Equal(0, s.fader.color.a);
	}

	[Fact]
	public void ABackdropLockedToTheGameplayCameraStaysPutInACutscene()
	{
		parallax layer = Make("Hills", null, typeof(parallax)).GetComponent<parallax>();
		// With lockX set, the layer's x stays at 3 after a second of updates.
		layer.lockX = true;
		layer.transform.position = new Vector3(3, 1, 5);
		Run(1);
		Assert.Equal(3, layer.transform.position.x);
	}

	[Fact]
	public void BossGoneWhileItsSongFadesInBringsBackTheWorldSongs()
	{
		musicManager m = Music();
		m.SendMessage("startBossSong");
		Run(3);
		// Stopped 3 s in, while the boss song is still fading in (it reaches full volume only
		// after 5 s in the test above).
		m.SendMessage("stopBossSong");
		Run(5);
		Assert.Contains(m.audio.clip, m.songs);
		Assert.Equal(1, m.audio.volume);
	}
}
