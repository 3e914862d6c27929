// Stand-in for the Unity engine's Debug (UnityEngine), for running the game's scripts without Unity.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The log: everything goes to standard output.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message) { Console.WriteLine(message); }

		public static void LogException(Exception exception) { Console.WriteLine(exception); }
	}
}
