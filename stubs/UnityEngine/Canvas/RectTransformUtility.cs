// Stand-in for the Unity engine's RectTransformUtility (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		// Without a camera (an overlay canvas) world and screen points are the same
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}
	}
}
