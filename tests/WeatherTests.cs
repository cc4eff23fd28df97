using UnityEngine;
using Xunit;

public class WeatherTests : Scene
{
	GameObject deer;

	static ParticleSystem Weather(string name, Transform parent) { return Make(name, parent, typeof(ParticleSystem), typeof(particleManager)).particleSystem; }

	// A box on the x axis: solid ground, or a trigger holding the given script.
	static GameObject Box(string name, float x, float y, float width, float height, params System.Type[] components)
	{
		GameObject b = Make(name, null, components);
		b.AddComponent<BoxCollider>().isTrigger = components.Length > 0;
		b.transform.position = new Vector3(x, y, 0);
		b.transform.localScale = new Vector3(width, height, 4);
		return b;
	}

	// The deer is walked by the test, frame by frame.
	void Walk(float to)
	{
		for (float x = deer.transform.position.x; x < to; x += 0.1f)
		{
			deer.transform.position = new Vector3(x, 1, 0);
			Run(1 / 60f);
		}
	}

	[Fact]
	public void RainStartsByAreaPutsOutAFireAndStopsAndStartsAgain()
	{
		Random.InitState(1);
		PlayerPrefs.SetInt("saveNum", 1);
		Make("GUI");
		// The weather follows the deer; its rain carries the trigger that douses fires.
		weatherGenerator w = Make("Weather", Make("Generators").transform, typeof(weatherGenerator)).GetComponent<weatherGenerator>();
		ParticleSystem rain = Weather("Rain", w.transform), snow = Weather("Snow", w.transform);
		w.rain = rain.gameObject; w.snow = snow.gameObject; w.wind = Weather("Wind", w.transform).gameObject;
		thunderManager t = Make("Thunder", w.transform, typeof(Light), typeof(AudioSource), typeof(thunderManager)).GetComponent<thunderManager>();
		t.thunderLight = w.thunder = t.gameObject;
		rain.tag = "rain";
		rain.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		rain.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		rain.transform.localScale = new Vector3(10, 20, 4);
		deer = Make("Deer", null, typeof(CharacterController));
		deer.tag = "Player";
		deer.transform.position = new Vector3(0, 1, 0);
		Box("Ground", 50, -1, 100, 2);
		Box("Snow Area", 20, 2, 4, 6, typeof(weatherTrigger)).GetComponent<weatherTrigger>().snowWeather = true;
		Box("Orchard Area", 40, 2, 4, 6, typeof(weatherTrigger)).GetComponent<weatherTrigger>().orchardWeather = true;
		GameObject fire = Box("Fire", 80, 1, 1, 2, typeof(fire));

		Run(0.1f);
		Assert.True(rain.isPlaying);
		Walk(25);
		Assert.False(rain.isPlaying);
		Assert.True(snow.isPlaying);
		Assert.Equal("snow", PlayerPrefs.GetString("lastWeatherUsed1"));
		Walk(45);
		Assert.True(rain.isPlaying);
		Assert.False(snow.isPlaying);
		Assert.True(fire != null);
		Walk(78);
		Run(2.1f);
		Assert.True(fire == null);
		// The weather stops a minute or so after it began, and starts again minutes later.
		Run(80);
		Assert.False(rain.isPlaying);
		Run(170);
		Assert.True(rain.isPlaying);
	}
}
