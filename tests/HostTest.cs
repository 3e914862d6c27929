using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host starts it, in a fresh engine and save folder, and keeps what it prints.
/// </summary>
public abstract class HostTest : IDisposable
{
	protected readonly StringWriter Log = new StringWriter();
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly TextWriter console = Console.Out;
	readonly HostCommands commands;

	protected HostTest()
	{
		Console.SetOut(Log);
		commands = new HostCommands(Log);
		Engine.Reset(SaveDir);
		Scenes.RegisterAll();
	}

	/// <summary>
	/// Starts the splash scene and runs until the main menu is up.
	/// </summary>
	protected void Boot()
	{
		Engine.LoadScene(Scenes.Splash);
		Run("run 3");
	}

	/// <summary>
	/// Typed commands, as the host reads them; returns what they printed.
	/// </summary>
	protected string Run(params string[] lines)
	{
		int start = Log.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			commands.Execute(line);
		}
		return Log.ToString().Substring(start);
	}

	protected static GameObject Find(string path)
	{
		return Engine.FindByPath(path);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Engine.Reset();
		if (Directory.Exists(SaveDir))
		{
			Directory.Delete(SaveDir, true);
		}
	}
}
