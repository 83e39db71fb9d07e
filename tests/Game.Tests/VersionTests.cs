// The log-in screen's version check against the server stand-in's version file (minimum 1.1.0).
using System;
using System.Threading;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Runs the log-in scene with the app version set through the GAME_VERSION environment
	/// variable. At 1.0.0 the confirm prompt shows localized string 40516, and confirming it logs
	/// one Application.Quit. At 1.1.0 no UI opens. The variable is cleared in finally so later
	/// tests get no override.
	/// </summary>
	public class VersionTests : ServerTest
	{
		public VersionTests() : base("1.1.0")
		{
		}

		[Fact]
		public void BelowTheMinimumVersionTheQuitPromptShows_AtItNothingDoes()
		{
			try
			{
				Environment.SetEnvironmentVariable("GAME_VERSION", "1.0.0");
				BootTo("LogIn");
				Until(() => UIManager.HasUIOpened());
				var prompt = (ConfirmUI)UIManager.GetUI("ConfirmUI");
				Assert.Equal(LocalizationManager.Instance.GetLocalizedString(40516), prompt.contentText.text);
				prompt.OnConfirmButton();
				Assert.Equal(1, Logged("Application.Quit"));

				Environment.SetEnvironmentVariable("GAME_VERSION", "1.1.0");
				SceneManager.LoadScene("LogIn");
				// Waits for the second versions.json fetch, then runs 20 frames with short sleeps
				// so its answer is handled before checking that nothing opened.
				Until(() => Logged("GET /hit-monsters/versions.json -> 200") == 2);
				for (int i = 0; i < 20; i++) { Engine.Step(); Thread.Sleep(10); }
				Assert.False(UIManager.HasUIOpened());
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_VERSION", null);
			}
		}
	}
}
