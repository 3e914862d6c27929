// Stand-in for the Unity engine's TextAsset (UnityEngine), for running the game's scripts without Unity.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; private set; }
		// UTF-8, without a byte-order mark
		public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }

		public TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			this.bytes = bytes;
		}
	}
}
