using System;
using System.IO;
using UnityEngine;

// The player's set-up and the scenes that aren't written: each builder adds the scene's root components,
// and the engine stand-in fills their serialized fields.
public static class Scenes
{
	public const string Launch = "Launch";

	// The game scene, under the name that LaunchSceneLoader asks for.
	public static readonly string Game = StringDecoder.ndr("");

	// The game-server stand-in, started in-process on the data folder unless GAME_SERVER_URL names one.
	private static GameServer server;

	public static void Start(string dataFolder, string deviceId)
	{
		Engine.Reset();
		Directory.CreateDirectory(dataFolder);
		if (Scenes.server != null || Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null)
		{
			Scenes.server?.Dispose();
			Scenes.server = new GameServer(dataFolder);
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", Scenes.server.Url);
		}
		Application.persistentDataPath = dataFolder;
		Application.dataPath = dataFolder;
		SystemInfo.deviceUniqueIdentifier = deviceId;
		Engine.RegisterScene(Scenes.Launch, () => Engine.AddSceneRoot<LaunchSceneLoader>());
		Engine.RegisterScene(Scenes.Game, () =>
		{
			Engine.AddSceneRoot<Camera>();
		});
		Engine.LoadScene(Scenes.Launch);
	}
}
