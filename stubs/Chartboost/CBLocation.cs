// Stand-in for the Chartboost SDK's CBLocation (ChartboostSDK), for running the game's scripts without Unity.
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}
}
