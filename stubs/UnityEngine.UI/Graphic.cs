// Stand-in for the Unity engine's Graphic (UnityEngine.UI), for running the game's scripts without Unity.
// Nothing is drawn; a graphic keeps its colour.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}
}
