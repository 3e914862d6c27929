// Stand-in for Stan's Assets' AndroidDialogResult (Android Native plug-in), for running the game's scripts without Unity.
public enum AndroidDialogResult
{
	RATED,
	REMIND,
	DECLINED
}
