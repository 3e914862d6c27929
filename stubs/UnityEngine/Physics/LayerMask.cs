// Stand-in for the Unity engine's LayerMask (UnityEngine), for running the game's scripts without Unity.
// A bit per layer (GameObject.layer); layers are used by number only.
namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}
}
