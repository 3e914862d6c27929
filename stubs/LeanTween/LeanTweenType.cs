// Stand-in for LeanTween's LeanTweenType (the easing names), for running the game's scripts without Unity.
// Only the ease the game names; it runs linearly.
public enum LeanTweenType
{
	linear
}
