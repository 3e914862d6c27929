// Stand-in for Stan's Assets' result base (SA.Common.Models.Result), for running the game's scripts without Unity.
namespace SA.Common.Models
{
	public class Result
	{
		public bool isSuccess;
	}
}
