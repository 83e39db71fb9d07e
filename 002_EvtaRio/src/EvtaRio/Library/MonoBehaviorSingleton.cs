/*
 * Shared component reached through Instance: the first one found in the loaded scenes, or else a
 * new object named after the type carrying it, kept across scene loads. A destroyed instance
 * compares equal to null, so the next read finds or creates another.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class MonoBehaviorSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
				}
				if (instance == null)
				{
					GameObject obj = new GameObject(typeof(T).Name);
					instance = obj.AddComponent<T>();
					DontDestroyOnLoad(obj);
				}
				return instance;
			}
		}
	}
}
