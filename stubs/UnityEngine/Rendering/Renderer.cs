// Stand-in for the Unity engine's Renderer (UnityEngine), for running the game's scripts without Unity.
// Nothing is drawn; the renderer keeps what a caller sets.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}
}
