using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh start of the game as the host makes it, in a data folder of its own.
public static class Start
{
	public static string Fresh()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Start.Again(folder);
		return folder;
	}

	// Starts the player again on the same data folder, as a second run (a new process) would: the game's
	// singletons (the EventBus, the save managers, the catalogs) start empty.
	public static void Again(string folder)
	{
		foreach (Type type in typeof(GameScreen).Assembly.GetTypes())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (field.FieldType == type && !field.IsInitOnly && !field.IsLiteral)
				{
					field.SetValue(null, null);
				}
			}
		}
		Scenes.Start(folder, "test-device");
	}

	// The payloads that the code sends with a kind of event while the test listens.
	public static System.Collections.Generic.List<object> Heard(EventBus.EventKind kind)
	{
		System.Collections.Generic.List<object> heard = new System.Collections.Generic.List<object>();
		EventBus.GetInstance().AddListener((k, payload) =>
		{
			if (k == kind)
			{
				heard.Add(payload);
			}
		});
		return heard;
	}

	public static void Click(string path)
	{
		Program.Click(Engine.FindPath(path));
		Engine.RunFrames(1);
	}

	// The device login (three seconds after the start), then the save slot given: a session.
	public static GameScreen Session(int slot = 0)
	{
		Engine.RunSeconds(4f);
		UnityEngine.Object.FindObjectOfType<SaveSlotPanel>().ChooseSlot(slot);
		Engine.RunFrames(1);
		return UnityEngine.Object.FindObjectOfType<GameScreen>();
	}

	// The new hero's creation up to its last line (the first stage, the tutorial, starts when it is closed).
	public static GameScreen CreateHero(int gender, int school)
	{
		GameScreen screen = Start.Session();
		for (int i = 0; i < 20 && Engine.FindPath("GameScreen/StatsPanel/ChoiceRoot/Option0") == null; i++)
		{
			Start.Click("GameScreen/StatsPanel/NextButton");
		}
		Start.Click("GameScreen/StatsPanel/ChoiceRoot/Option" + gender);
		Start.Click("GameScreen/Dialog/ConfirmButton");
		Start.Click("GameScreen/StatsPanel/NextButton");
		Start.Click("GameScreen/StatsPanel/ChoiceRoot/Option" + school);
		Start.Click("GameScreen/Dialog/ConfirmButton");
		return screen;
	}

	// A new hero: the intro's lines, the gender and school chosen, the last line closed and the tutorial battle fought.
	public static GameScreen NewGame(int gender = 0, int school = 2)
	{
		GameScreen screen = Start.CreateHero(gender, school);
		Start.Click("GameScreen/StatsPanel/NextButton");
		Start.Fight(screen.Board, 60f, () => screen.Board.CurrentStage == null || screen.Board.CurrentStage.Kind != Card.CardKind.Skipped);
		Engine.RunSeconds(1f);
		return screen;
	}

	// Runs the board: the hero's left button (act) is pressed whenever it waits for the player.
	public static void Fight(BattleView board, float seconds, Func<bool> done)
	{
		for (int i = 0; i < seconds * 50 && !done(); i++)
		{
			BoardUnit hero = board.GetPlayerUnit();
			if (hero != null && board.TargetUnit == hero && hero.leftButton.gameObject.activeSelf && hero.activeEffect == null)
			{
				Program.Click(hero.leftButton.gameObject);
			}
			Engine.RunFrames(1);
		}
	}
}
