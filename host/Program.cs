using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the game's scripts. Builds each scene in code, starts the
/// splash scene and runs the frame loop on the typed commands read from standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string saveDir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		Engine.Reset(string.IsNullOrEmpty(saveDir) ? null : saveDir);
		Scenes.RegisterAll();
		Engine.LoadScene(Scenes.Splash);

		HostCommands commands = new HostCommands(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!commands.Execute(line))
			{
				break;
			}
		}
		return 0;
	}
}
