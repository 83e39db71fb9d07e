/*
 * Loads a scene by name through SceneManager, replacing the loaded scenes.
 */
using UnityEngine.SceneManagement;

namespace EvtaRio.Library
{
	public class SceneLoader : MonoBehaviorSingleton<SceneLoader>
	{
		public void LoadScene(string pSceneName)
		{
			SceneManager.LoadScene(pSceneName);
		}
	}
}
