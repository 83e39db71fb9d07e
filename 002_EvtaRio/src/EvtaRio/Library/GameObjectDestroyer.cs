/*
 * Destroys every child of a transform. Unity defers Destroy, so childCount stays fixed while the
 * loop runs.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class GameObjectDestroyer
	{
		public GameObjectDestroyer () {}

		public static void DestroyChildren (Transform pParent)
		{
			for(int i = 0; i < pParent.childCount; i++)
			{
				Transform child = pParent.GetChild (i);
				GameObject.Destroy (child.gameObject);
			}
		}
	}
}
