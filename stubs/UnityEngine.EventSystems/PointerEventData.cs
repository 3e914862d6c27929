// Stand-in for the Unity engine's PointerEventData (UnityEngine.EventSystems), for running the game's scripts without Unity.
// Positions are in screen pixels; the host fills them in.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
		public Vector2 pressPosition;
		public Vector2 delta;

		public PointerEventData(EventSystem eventSystem) { }
	}
}
