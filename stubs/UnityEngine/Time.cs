// Stand-in for UnityEngine's Time: advanced by Engine.Step, a fixed Engine.DeltaTime per frame
// scaled by timeScale (unscaled values ignore it); no real clock.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.DeltaTime * timeScale; } }
		public static float unscaledDeltaTime { get { return Engine.DeltaTime; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}
}
