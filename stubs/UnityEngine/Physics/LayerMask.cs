// Stand-in for the Unity engine's LayerMask (UnityEngine), for running the game's scripts without Unity.
// The layer names are the project settings' table; the host names its own layers with SetLayerName.
namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers; the rest are free for the host
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI",
			"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		public static void SetLayerName(int layer, string name) { layers[layer] = name; }

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < 32 ? layers[layer] : "";
		}

		public static int NameToLayer(string layerName)
		{
			if (!string.IsNullOrEmpty(layerName))
				for (int i = 0; i < 32; i++)
					if (layers[i] == layerName)
						return i;
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l != -1)
					mask |= 1 << l;
			}
			return mask;
		}
	}
}
