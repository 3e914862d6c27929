// Stand-in for the Unity engine's LineRenderer (UnityEngine), for running the game's scripts without Unity.
// A two-point line (Unity's default); nothing is drawn, the points and widths are kept.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		public float startWidth = 1f;

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		public void SetWidth(float start, float end)
		{
			startWidth = start;
		}
	}
}
