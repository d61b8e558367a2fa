using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh start of the game as the host makes it, in a data folder of its own.
public static class Start
{
	public static string Fresh()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Scenes.Start(folder, "test-device");
		return folder;
	}

	// Starts the player again on the same data folder, as a second run would.
	public static void Again(string folder)
	{
		Scenes.Start(folder, "test-device");
	}
}
