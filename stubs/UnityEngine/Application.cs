// Stand-in for UnityEngine's Application, RuntimePlatform and SystemLanguage. Settings come from
// the environment: GAME_DATA_PATH (persistentDataPath, default ./SaveData), GAME_VERSION
// (default 1.0.0). The player is taken as an Android one with an English system language.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, IPhonePlayer }

	public enum SystemLanguage { ChineseSimplified, ChineseTraditional, English }

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "SaveData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string version { get { return Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0.0"; } }
		public static int targetFrameRate { get; set; } = -1;

		public static void Quit()
		{
			PlayerPrefs.Save();
			Debug.Log("Application.Quit");
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}
}
