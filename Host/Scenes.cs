// The host's part of the game: the scenes the engine stand-in loads, each with the root objects
// its code needs (Unity's scene files are not here). Registration order is the build order.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public const string START = "Start";

		public static void Register()
		{
			Engine.RegisterScene(START, () =>
			{
				new GameObject("LogoUI").AddComponent<Animator>();
				new GameObject("ProcessManager").AddComponent<Client.Feature.ProcessManager>();
			});
		}
	}
}
