// Stand-in for the Unity engine's ParticleSystemSimulationSpace (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
	public enum ParticleSystemSimulationSpace
	{
		Local,
		World
	}
}
