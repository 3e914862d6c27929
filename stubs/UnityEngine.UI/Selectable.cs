// Stand-in for the Unity engine's Selectable (UnityEngine.UI), for running the game's scripts without Unity.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public Graphic targetGraphic;
	}
}
