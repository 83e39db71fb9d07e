// Stand-in for UnityEngine's ParticleSystem and its main module: no particles are made, only the
// timing is kept, by the game clock. A system emits for its duration (for ever while looping) and its
// last particles live startLifetime more; it is playing until then, and alive while it or a child
// system is. Play and Stop act on the child systems too; Stop ends emitting, Clear drops the
// particles. A system on an active object starts by itself when first looked at if it plays on
// awake. Defaults suit a one-off effect: not looping, 1 s duration, 1 s particle lifetime.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[SerializeField] bool looping;
		[SerializeField] float duration = 1f;
		[SerializeField] float startLifetime = 1f;
		[SerializeField] bool playOnAwake = true;

		bool m_Begun;
		float m_Start = float.NegativeInfinity;
		float m_EmitEnd = float.NegativeInfinity;
		float m_ParticlesEnd = float.NegativeInfinity;

		public struct MainModule
		{
			readonly ParticleSystem m_System;

			internal MainModule(ParticleSystem system) { m_System = system; }

			public bool loop { get { return m_System.looping; } set { m_System.looping = value; } }
			public float duration { get { return m_System.duration; } }
		}

		public MainModule main { get { return new MainModule(this); } }

		static float Now { get { return Time.time; } }

		void Wake()
		{
			if (!m_Begun && playOnAwake && gameObject.activeInHierarchy) Begin();
		}

		void Begin()
		{
			m_Begun = true;
			m_Start = Now;
			m_EmitEnd = m_ParticlesEnd = float.PositiveInfinity;
		}

		bool Emitting
		{
			get { Wake(); return Now < m_EmitEnd && (looping || Now < m_Start + duration); }
		}

		bool HasParticles
		{
			get { return Emitting || Now < (looping ? m_EmitEnd : Math.Min(m_EmitEnd, m_Start + duration)) + startLifetime && Now < m_ParticlesEnd; }
		}

		public bool isPlaying { get { return HasParticles && m_EmitEnd == float.PositiveInfinity; } }

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem s in Systems(withChildren))
				if (!s.Emitting) s.Begin();
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem s in Systems(withChildren))
			{
				s.m_Begun = true;
				s.m_EmitEnd = Math.Min(s.m_EmitEnd, Now);
			}
		}

		public void Clear(bool withChildren = true)
		{
			foreach (ParticleSystem s in Systems(withChildren))
			{
				s.Wake();
				s.m_ParticlesEnd = Now;
			}
		}

		public bool IsAlive(bool withChildren = true)
		{
			foreach (ParticleSystem s in Systems(withChildren))
				if (s.HasParticles) return true;
			return false;
		}

		List<ParticleSystem> Systems(bool withChildren)
		{
			List<ParticleSystem> systems = new List<ParticleSystem> { this };
			if (withChildren)
				foreach (ParticleSystem s in GetComponentsInChildren<ParticleSystem>())
					if (s != this) systems.Add(s);
			return systems;
		}
	}
}
