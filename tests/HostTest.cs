using System;
using System.IO;
using System.Reflection;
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
		DropDestroyedListeners();
		Scenes.RegisterAll();
	}

	/// <summary>
	/// Objects of the last test that subscribed to a game's static event for good (the ad manager
	/// does, in Init) are destroyed now; a new game does not hear from them.
	/// </summary>
	static void DropDestroyedListeners()
	{
		foreach (Type type in typeof(GameManager).Assembly.GetTypes())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Delegate handlers = type.ContainsGenericParameters ? null : field.GetValue(null) as Delegate;
				if (handlers == null)
				{
					continue;
				}
				foreach (Delegate handler in handlers.GetInvocationList())
				{
					if (handler.Target is UnityEngine.Object && (UnityEngine.Object)handler.Target == null)
					{
						field.SetValue(null, handlers = Delegate.Remove(handlers, handler));
					}
				}
			}
		}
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
	/// A new start of the game on the same save folder, up to the main menu.
	/// </summary>
	protected void Restart()
	{
		Engine.Reset(SaveDir);
		DropDestroyedListeners();
		Scenes.RegisterAll();
		Boot();
	}

	/// <summary>
	/// Boots and opens the test level (stage 1 of Eudora), its objectives dialog closed and its unit
	/// select menu filled.
	/// </summary>
	protected void OpenTestLevel()
	{
		Boot();
		Run("click MainMenu/TestLevel", "run 3", "click GeneralPool/UIGenericInfo/Close", "run 3");
	}

	/// <summary>
	/// Picks the weapons in the unit select menu, in this order.
	/// </summary>
	protected void Pick(params string[] weapons)
	{
		foreach (string weapon in weapons)
		{
			Run("click GeneralPool/UnitSelectMenu/Units/Items/" + weapon);
		}
	}

	/// <summary>
	/// The test level begun, with four weapons picked.
	/// </summary>
	protected void BeginTestLevel()
	{
		OpenTestLevel();
		Pick("Turret", "LaserTurret", "FireCannon", "EMPCannon");
		Run("click GeneralPool/UnitSelectMenu/Defend");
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
