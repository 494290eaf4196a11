using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
	// Plays Unity's part: builds the assets and scenes, starts the Menu and runs commands from stdin.
	public static class Program
	{
		public static GameServer server;

		public static void Setup()
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			UnityEngine.Random.InitState(7);
			if (server == null)
			{
				server = new GameServer();
				server.Start();
			}
			Assets.Register(server.Url);
			Scenes.Register();
		}

		public static int Main()
		{
			Host.prefsPath = "game.prefs";
			Setup();
			Host.LoadScene("Menu");
			string line;
			while (!Host.quitRequested && (line = Console.ReadLine()) != null && Commands.Run(line)) { }
			server.Stop();
			return 0;
		}
	}
}
