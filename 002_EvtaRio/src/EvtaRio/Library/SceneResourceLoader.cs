/*
 * Runs queued load steps one per frame in the order Load received them: each step runs its load
 * action on a later frame and then its done callback, so a loading screen can show progress
 * between steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EvtaRio.Library
{
	public class SceneResourceLoader : MonoBehaviorSingleton<SceneResourceLoader>
	{
		private Queue<Action> loadQueue = new Queue<Action>();
		private bool isLoading;

		public void Load(Action pLoadAction, Action pDoneCallback)
		{
			loadQueue.Enqueue(() =>
			{
				if (pLoadAction != null) pLoadAction();
				if (pDoneCallback != null) pDoneCallback();
			});

			if (!isLoading)
			{
				isLoading = true;
				StartCoroutine(LoadRoutine());
			}
		}

		private IEnumerator LoadRoutine()
		{
			while (loadQueue.Count > 0)
			{
				yield return null;
				loadQueue.Dequeue()();
			}
			isLoading = false;
		}
	}
}
