// Set-up for tests that run the game: its Resources and the Host's scene table, started the way the
// Host starts it.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
	public abstract class GameTest : EngineTest
	{
		protected GameTest()
		{
			Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
			Host.Scenes.Register();
		}

		// Boots from the start scene until the given scene is the active one.
		protected void BootTo(string pScene, int pMaxFrames = 300)
		{
			SceneManager.LoadScene(Host.Scenes.START);
			for (int i = 0; i < pMaxFrames && SceneManager.GetActiveScene().name != pScene; i++) Engine.Step();
		}
	}
}
