// The start: does the engine's part for the bootstrap scene. It builds the object that holds gameLoader,
// runs the frame loop and prints each level that loads; it ends on Application.Quit or a few game
// seconds after the last load, as no level's scene is written.
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		bool quit = false;
		float lastLoad = 0;
		Engine.levelLoaded += level => lastLoad = Time.time;
		Application.quitting += () => quit = true;
		new GameObject("gameLoader").AddComponent<gameLoader>();
		while (!quit && Time.time - lastLoad < 3) Engine.Step();
		PlayerPrefs.Save();
	}
}
