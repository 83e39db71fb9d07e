// Stand-in for UnityEngine's AudioSource and AudioClip: no sound is made. A clip has a length
// (1 s unless set); a source that plays is playing, by the unscaled clock, for the clip's length
// divided by its pitch (for ever while looping), and one-shots count as playing too, as in Unity.
// A disabled or inactive source plays nothing.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;

		float m_PlayEnd = float.NegativeInfinity;
		float m_OneShotEnd = float.NegativeInfinity;
		bool m_Played;

		static float Now { get { return Time.realtimeSinceStartup; } }

		float Duration(AudioClip pClip)
		{
			return pClip == null ? 0f : pClip.length / Math.Max(Math.Abs(pitch), 0.01f);
		}

		public bool isPlaying
		{
			get { return isActiveAndEnabled && ((m_Played && loop && clip != null) || Now < m_PlayEnd || Now < m_OneShotEnd); }
		}

		public void Play()
		{
			m_Played = true;
			m_PlayEnd = Now + Duration(clip);
		}

		public void PlayOneShot(AudioClip pClip)
		{
			m_OneShotEnd = Math.Max(m_OneShotEnd, Now + Duration(pClip));
		}

		public void Stop()
		{
			m_Played = false;
			m_PlayEnd = m_OneShotEnd = float.NegativeInfinity;
		}
	}
}
