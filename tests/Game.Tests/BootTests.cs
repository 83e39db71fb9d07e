/*
 * Boots from the start scene to LogIn, then checks what start-up leaves behind: LogIn active,
 * localized strings loaded, an auto-saved file in the test's data folder and a Des cryptography
 * handler.
 */
using System.IO;
using Client.Models;
using EvtaRio.Library;
using EvtaRio.Library.Cryptography;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class BootTests : GameTest
	{
		[Fact]
		public void Boot_LoadsDataCreatesThePlayerAndReachesLogIn()
		{
			BootTo("LogIn");

			Assert.Equal("LogIn", SceneManager.GetActiveScene().name);
			Assert.NotEmpty(LocalizationManager.Instance.GetLocalizedString(40500));
			Assert.True(File.Exists(Path.Combine(DataPath, "SavedData", "Auto-saved.json")));
			Assert.IsType<Des>(CryptographyHandler.Instance);
		}
	}
}
