/*
 * Creates scene objects either from a prefab reference or by loading one from Resources by path,
 * then optionally parents, positions, scales and activates the copy. The async variant hands
 * loading to a shared ResourceAsyncLoader singleton and instantiates inside its callback. Its
 * result therefore arrives through pDoneCallback rather than as a return value.
 */
using System;
using UnityEngine;

namespace EvtaRio.Library
{
	public class GameObjectSpawner
	{
		public GameObjectSpawner () {}

		public static GameObject Spawn (GameObject pPrefab, Transform pParent = null)
		{
			// The defaults place the copy at the parent's origin with unit scale.
			return Spawn (pPrefab, pParent, Vector3.zero, Vector3.one);
		}

		public static GameObject Spawn (GameObject pPrefab, Transform pParent, Vector3 pPosition)
		{
			return Spawn (pPrefab, pParent, pPosition, Vector3.one);
		}
			
		public static GameObject Spawn (GameObject pPrefab, Transform pParent, Vector3 pPosition, Vector3 pScale)
		{
			GameObject item = GameObject.Instantiate (pPrefab);
			// Position and scale are set after parenting, so they are local to pParent.
			item.transform.SetParent (pParent);
			item.transform.localPosition = pPosition;
			item.transform.localScale = pScale;
			return item;
		}

		public static GameObject SpawnFromResource (string pPath)
		{
			UnityEngine.Object gameObjectPrefab = Resources.Load (pPath);
			if(null == gameObjectPrefab)
			{
				Debug.LogError("Fail to load " + pPath);
			}

			GameObject prefab = gameObjectPrefab as GameObject;
			// Instantiating without a parent puts the copy at the scene root.
			return GameObject.Instantiate(prefab);
		}

		public static void AsyncSpawnFromResource(string pPath, Action<GameObject> pDoneCallback)
		{
			MonoBehaviorSingleton<ResourceAsyncLoader>.Instance.Load(pPath, prefab => {
				GameObject gameObjectPrefab = prefab as GameObject;
				GameObject gameObject = GameObject.Instantiate(gameObjectPrefab);

				if(pDoneCallback != null)
				{
					pDoneCallback(gameObject);
				}
			});
		}

		public static GameObject SpawnFromResource (string pPath, Transform pParent, bool pIsActive)
		{
			UnityEngine.Object gameObjectPrefab = Resources.Load (pPath);
			if(null == gameObjectPrefab)
			{
				Debug.LogError("Fail to load " + pPath);
			}

			GameObject prefab = gameObjectPrefab as GameObject;
			GameObject instancePrefab = GameObject.Instantiate(prefab);
			instancePrefab.transform.SetParent (pParent);
			instancePrefab.SetActive (pIsActive);
			return instancePrefab;
		}

		public static GameObject SpawnFromResource (string pPath, Transform pParent, bool pIsActive, bool worldPositionStays)
		{
			UnityEngine.Object gameObjectPrefab = Resources.Load (pPath);
			if(null == gameObjectPrefab)
			{
				Debug.LogError("Fail to load " + pPath);
			}

			GameObject prefab = gameObjectPrefab as GameObject;
			GameObject instancePrefab = GameObject.Instantiate(prefab);
			// With worldPositionStays false, the prefab's local position, rotation and scale are
			// kept relative to pParent instead of its world pose.
			instancePrefab.transform.SetParent (pParent, worldPositionStays);
			instancePrefab.SetActive (pIsActive);
			return instancePrefab;
		}

		/// <summary>
		/// Returns the loaded prefab asset itself without instantiating it.
		/// </summary>
		public static GameObject SpawnPrefabFromResource (string pPath)
		{
			UnityEngine.Object gameObjectPrefab = Resources.Load (pPath);
			if(null == gameObjectPrefab)
			{
				Debug.LogError("Fail to load " + pPath);
			}

			return gameObjectPrefab as GameObject;
		}
	}
}
