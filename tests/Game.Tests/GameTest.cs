// Set-up for tests that run the game: its Resources and the Host's scene table, started the way the
// Host starts it.
using System;
using System.IO;
using System.Reflection;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Game.Tests
{
	public abstract class GameTest : EngineTest
	{
		protected GameTest()
		{
			Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
			Host.Scenes.Register();
			// A new run of the program: the game's shared plain-class instances start afresh.
			foreach (Type type in typeof(GameData).Assembly.GetTypes())
			{
				Type singleton = type.BaseType;
				if (singleton != null && singleton.IsGenericType && singleton.GetGenericTypeDefinition() == typeof(Singleton<>))
				{
					singleton.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
				}
			}
			EventCenter.Clear();
			Client.Advertisements.AdvertisementsHandler.Ads = new Client.Advertisements.JallaTecSDKAdvertisements();
			typeof(LocalizationManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		// A player's tap on a control (the pointer pressed and released over it, which the scene's event
		// system delivers), a text shown and a localized text, as the tests of the views read them.
		protected static void Press(Transform pControl)
		{
			Engine.SetPointer(Input.mousePosition, true, pControl.gameObject);
			Engine.Step();
			Engine.SetPointer(Input.mousePosition, false, pControl.gameObject);
			Engine.Step();
			Engine.SetPointer(Input.mousePosition, false);
		}

		protected static string Label(Transform pText) { return pText.GetComponent<Text>().text; }

		protected static string Text(int pID) { return LocalizationManager.Instance.GetLocalizedString(pID); }

		// Boots from the start scene until the given scene is the active one.
		protected void BootTo(string pScene, int pMaxFrames = 300)
		{
			SceneManager.LoadScene(Host.Scenes.START);
			for (int i = 0; i < pMaxFrames && SceneManager.GetActiveScene().name != pScene; i++) Engine.Step();
		}
	}
}
