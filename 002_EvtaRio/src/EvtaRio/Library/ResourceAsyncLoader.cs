/*
 * Loads assets from Resources asynchronously in coroutines on this component and hands each
 * loaded asset to its callback; the named form passes back the same name it was given, so one
 * callback can serve several requests. A missing asset arrives as null.
 */
using System;
using System.Collections;
using UnityEngine;

namespace EvtaRio.Library
{
	public class ResourceAsyncLoader : MonoBehaviour
	{
		public void Load(string pSubPath, string pName, Action<string, UnityEngine.Object> pLoadFinished)
		{
			Load(pSubPath + pName, pAsset =>
			{
				if (pLoadFinished != null) pLoadFinished(pName, pAsset);
			});
		}

		public void Load(string pPath, Action<UnityEngine.Object> pLoadFinished)
		{
			StartCoroutine(LoadRoutine(pPath, pLoadFinished));
		}

		private IEnumerator LoadRoutine(string pPath, Action<UnityEngine.Object> pLoadFinished)
		{
			ResourceRequest request = Resources.LoadAsync(pPath);
			yield return request;

			if (pLoadFinished != null)
			{
				pLoadFinished(request.asset);
			}
		}
	}
}
