// The start: points the engine stand-in at the game's scenes, loads the start scene and runs
// frames (default 300, or the number given as the first argument); the log goes to the console.
// With "play" as the second argument, Play is pressed on the log-in screen a second after it shows,
// as a player would, which enters the first stage. With a scene's name instead (a test panel's, see
// Scenes), that scene loads instead of the start scene, and the labels its last frame drew are printed.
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
			bool play = args.Length > 1 && args[1] == "play";
			string scene = args.Length > 1 && !play ? args[1] : Scenes.START;
			SceneManager.LoadScene(scene);
			int logInFrames = 0;
			for (int i = 0; i < frames; i++)
			{
				Engine.Step();
				Client.UI.LogInUI logIn = play ? Object.FindObjectOfType<Client.UI.LogInUI>() : null;
				if (logIn != null && ++logInFrames >= 30)
				{
					// The pointer pressed over the Play button, then released over it.
					Engine.SetPointer(Vector3.zero, logInFrames == 30, logIn.transform.Find("Play").gameObject);
					play = logInFrames == 30;
				}
			}
			if (scene != Scenes.START) foreach (string label in GUILayout.labels) System.Console.WriteLine(label);
		}
	}
}
