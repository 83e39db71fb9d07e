// The start: points the engine stand-in at the game's scenes, loads the start scene and runs
// frames (default 300, or the number given as the first argument); the log goes to the console.
// With "play" as the second argument, Play is pressed on the log-in screen a second after it shows,
// as a player would, which enters the first stage.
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
			bool play = args.Length > 1 && args[1] == "play";
			int logInFrames = 0;
			for (int i = 0; i < frames; i++)
			{
				Engine.Step();
				Client.UI.LogInUI logIn = play ? Object.FindObjectOfType<Client.UI.LogInUI>() : null;
				if (logIn != null && ++logInFrames == 30)
				{
					logIn.OnPlayClick();
					play = false;
				}
			}
		}
	}
}
