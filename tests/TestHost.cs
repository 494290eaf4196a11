using System;
using System.IO;
using Example;
using UnityEngine;

// Shared test setup: a fresh host with the example's assets and scenes, the game's statics reset.
public static class TestHost
{
	public static string prefsPath;

	// Starts the game in the Menu scene with empty progress (a new prefs file); the first frames run.
	public static void StartGame()
	{
		prefsPath = Path.Combine(Path.GetTempPath(), "rocket-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		Restart();
	}

	// Starts again on the same prefs file, as a new run of the game would.
	public static void Restart()
	{
		Host.Reset();
		Host.prefsPath = prefsPath;
		Game.inited = false;
		Game.instance = null;
		Game.currentLevel = null;
		Game.paused = false;
		GameUI.escAvailable = true;
		RocketController.instance = null;
		ScenarioController.instance = null;
		Program.Setup();
		Host.LoadScene("Menu");
		Host.Frames(2);
	}

	// Runs example commands (one a line) and returns what was printed meanwhile.
	public static string Run(params string[] commands)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string command in commands)
				Commands.Run(command);
		}
		finally { Console.SetOut(old); }
		return output.ToString();
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	// Saves a result with the given stars for each level, as finishing it would.
	public static void Pass(int stars, params int[] levelIds)
	{
		foreach (int id in levelIds)
		{
			LevelResult result = new LevelResult(id);
			result.bestTime = 10;
			result.star1 = stars > 0;
			result.star2 = stars > 1;
			result.star3 = stars > 2;
			Game.instance.SaveLevelResult(result);
		}
	}

	// Starts a level as its button would, taps through the start dialog and waits for play to begin.
	public static void PlayLevel(int id)
	{
		Game.instance.StartLevel(id);
		Host.Frames(16);
		for (int i = 0; i < 5 && Find("Scenario") != null; i++)
			Run("click Scenario OnTap", "frames 1");
		Host.Frames(30);
	}

	// Holds both thrusters (straight up) for the given frames.
	public static void Fly(int frames)
	{
		Run("down A", "down D", "frames " + frames, "up A", "up D", "frames 1");
	}
}
