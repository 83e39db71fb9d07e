/*
 * Destroys its object once the assigned AudioSource has stopped playing.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class AudioAutoDestroy : MonoBehaviour
	{
		public AudioSource audioSource;

		private void Update()
		{
			if (audioSource == null || !audioSource.isPlaying)
			{
				Destroy(gameObject);
			}
		}
	}
}
