// Stand-in for the Unity engine's CanvasScaler (UnityEngine.UI), for running the game's scripts without Unity.
namespace UnityEngine.UI
{
	public class CanvasScaler : MonoBehaviour
	{
		public Vector2 referenceResolution = new Vector2(800f, 600f);
	}
}
