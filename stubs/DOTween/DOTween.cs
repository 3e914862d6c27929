// Stand-in for the DOTween tweening library (DG.Tweening.DOTween), for running the game's scripts without Unity.
// The game only initializes it; no DOTween tween is ever started.
namespace DG.Tweening
{
	public static class DOTween
	{
		public static void Init()
		{
		}
	}
}
