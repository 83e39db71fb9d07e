// The start: points the engine stand-in at the game's scenes, loads the start scene and runs
// frames (default 300, or the number given as the first argument); the log goes to the console.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
			Scenes.Register();
			SceneManager.LoadScene(Scenes.START);
			Engine.Step(frames);
		}
	}
}
