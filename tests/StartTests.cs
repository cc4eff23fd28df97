/*
 * Checks that a lone game loader object loads the main menu within a tenth of a second.
 */
using UnityEngine;
using Xunit;

public class StartTests : Scene
{
	[Fact]
	public void BootstrapLoadsTheMainMenu()
	{
		string loaded = null;
		Engine.levelLoaded += level => loaded = level;
		Make("Loader", null, typeof(gameLoader));
		Run(0.1f);
		Assert.Equal("mainMenu", loaded);
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}
}
