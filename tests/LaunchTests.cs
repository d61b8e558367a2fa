/*
 * After a fresh start the launch scene's loader switches to the game scene within one frame,
 * leaving no loader and a camera.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchSceneLoadsTheGameScene()
	{
		Start.Fresh();
		Assert.Equal(Scenes.Launch, Engine.ActiveSceneName);
		Assert.NotNull(Object.FindObjectOfType<LaunchSceneLoader>());
		Engine.RunFrames(1);
		Assert.Equal(Scenes.Game, Engine.ActiveSceneName);
		Assert.Null(Object.FindObjectOfType<LaunchSceneLoader>());
		Assert.NotNull(Object.FindObjectOfType<Camera>());
	}
}
