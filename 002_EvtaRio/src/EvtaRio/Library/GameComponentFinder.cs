/*
 * Finds a scene object by name and returns its component of type T. When no object matches, it
 * logs an error and returns default.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class GameComponentFinder
	{
		public GameComponentFinder () {}

		public static T FindComponent<T> (string pGameObjectName)
		{
			GameObject gameObject = GameObject.Find (pGameObjectName);
			if (gameObject == null)
			{
				Debug.LogError ("Can't find GameObject: " + pGameObjectName);
				return default(T);
			}
			return gameObject.GetComponent<T> ();
		}
	}
}
