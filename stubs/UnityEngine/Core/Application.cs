// Stand-in for the Unity engine's Application (UnityEngine), for running the game's scripts without Unity.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// The running program: loaded level, data folders, level loading, quitting and links (printed).
	/// </summary>
	public static class Application
	{
		static readonly string defaultPersistentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TowerDefenseGame");

		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>The program's folder, which holds the Resources folder.</summary>
		public static string dataPath { get; private set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');

		public static string persistentDataPath { get; private set; } = defaultPersistentPath;

		public static void LoadLevel(string name) { Engine.LoadScene(name); }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		internal static void Reset(string path, string data)
		{
			dataPath = data ?? AppContext.BaseDirectory.TrimEnd('/', '\\');
			loadedLevelName = "";
			persistentDataPath = path ?? defaultPersistentPath;
		}
	}
}
