// Stand-in for the Unity engine's Resources (UnityEngine), for running the game's scripts without Unity.
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Loads assets from the Resources folder beside the program. Text assets and sprites (a PNG file,
	/// the sprite named after it) are files here; anything else is not found (null).
	/// </summary>
	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".xml", ".bytes", ".json" };

		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(Application.dataPath, "Resources", path);
			if (typeof(T) == typeof(Sprite)) return File.Exists(file + ".png") ? new Sprite { name = Path.GetFileName(path) } as T : null;
			if (!typeof(T).IsAssignableFrom(typeof(TextAsset))) return null;
			foreach (string ext in textExtensions)
				if (File.Exists(file + ext)) return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file + ext)) as T;
			return null;
		}
	}
}
