// Stand-in for UnityEngine's Animator and its assets: RuntimeAnimatorController,
// AnimatorOverrideController, AnimationClip, AnimationEvent and AnimatorStateInfo. Nothing is posed.
// An animator is in one state at a time (at first its controller's first clip); a state's clip is
// the controller's clip of that name (after any override), 1 s long when there is none. Each frame
// (Engine.FrameTick) an enabled animator on an active object advances its state by the frame's
// time, so normalizedTime reaches 1 after the clip's length, and sends the clip's animation events
// to the object's scripts as their time is passed. Bool parameters are kept; there are no
// transitions and no blending.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public float length { get; set; } = 1f;

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	[JsonConverter(typeof(RuntimeAnimatorControllerJson))]
	public class RuntimeAnimatorController : Object
	{
		AnimationClip[] m_Clips = new AnimationClip[0];

		public virtual AnimationClip[] animationClips
		{
			get { return (AnimationClip[])m_Clips.Clone(); }
			set { m_Clips = (AnimationClip[])value.Clone(); }
		}

		internal string FirstState { get { return m_Clips.Length > 0 && m_Clips[0] != null ? m_Clips[0].name : null; } }

		internal virtual AnimationClip FindClip(string state)
		{
			return Array.Find(m_Clips, c => c != null && c.name == state);
		}
	}

	// Keeps its own clips (those of the controller it overrides) and the clip put in place of each.
	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();

		public AnimationClip this[string name]
		{
			get { return FindClip(name); }
			set { overrides[name] = value; }
		}

		public override AnimationClip[] animationClips
		{
			get { return Array.ConvertAll(base.animationClips, c => c == null ? null : FindClip(c.name)); }
			set { base.animationClips = value; }
		}

		internal override AnimationClip FindClip(string state)
		{
			AnimationClip clip;
			return overrides.TryGetValue(state, out clip) && clip != null ? clip : base.FindClip(state);
		}
	}

	// Reads a controller written in a prefab: {"animationClips": [{"name": "Idle", "length": 2}]};
	// one with "overrides" ({"Idle": {"name": "Idle2", "length": 1}}, may be empty) is an
	// AnimatorOverrideController.
	class RuntimeAnimatorControllerJson : JsonConverter
	{
		public override bool CanConvert(Type objectType) { return typeof(RuntimeAnimatorController).IsAssignableFrom(objectType); }

		public override bool CanWrite { get { return false; } }

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null) return null;
			JObject json = JObject.Load(reader);
			JObject overrides = json["overrides"] as JObject;
			RuntimeAnimatorController controller = overrides != null ? new AnimatorOverrideController() : new RuntimeAnimatorController();
			controller.name = (string)json["name"] ?? "";
			if (json["animationClips"] != null) controller.animationClips = json["animationClips"].ToObject<AnimationClip[]>(serializer);
			foreach (JProperty p in overrides?.Properties() ?? new JProperty[0])
				((AnimatorOverrideController)controller)[p.Name] = p.Value.ToObject<AnimationClip>(serializer);
			return controller;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
	}

	public struct AnimatorStateInfo
	{
		readonly string m_Name;

		internal AnimatorStateInfo(string name, float normalizedTime)
		{
			m_Name = name;
			this.normalizedTime = normalizedTime;
		}

		public float normalizedTime { get; }

		public bool IsName(string name) { return name == m_Name || name == "Base Layer." + m_Name; }
	}

	public class Animator : Behaviour
	{
		static readonly List<Animator> live = new List<Animator>();

		[SerializeField] RuntimeAnimatorController m_Controller;
		List<string> m_TrueBools = new List<string>();
		string m_State;
		float m_Time;

		static Animator()
		{
			Engine.FrameTick += Tick;
			Engine.Resetting += live.Clear;
		}

		public Animator() { live.Add(this); }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set { m_Controller = value; }
		}

		// Playing the state it is already in does not restart it, as in Unity.
		public void Play(string stateName)
		{
			if (stateName == State) return;
			m_State = stateName;
			m_Time = 0f;
		}

		public void SetBool(string name, bool value)
		{
			m_TrueBools.Remove(name);
			if (value) m_TrueBools.Add(name);
		}

		public bool GetBool(string name) { return m_TrueBools.Contains(name); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimationClip clip = Clip;
			return new AnimatorStateInfo(State, m_Time / (clip == null ? 1f : clip.length));
		}

		public bool IsInTransition(int layerIndex) { return false; }

		string State
		{
			get
			{
				if (m_State == null && m_Controller != null) m_State = m_Controller.FirstState;
				return m_State ?? "";
			}
		}

		AnimationClip Clip { get { return m_Controller == null ? null : m_Controller.FindClip(State); } }

		static void Tick()
		{
			foreach (Animator a in live.ToArray())
			{
				if (a == null) live.Remove(a);
				else if (a.isActiveAndEnabled) a.Advance(Time.deltaTime);
			}
		}

		void Advance(float dt)
		{
			AnimationClip clip = Clip;
			float before = m_Time;
			m_Time += dt;
			if (clip == null) return;
			foreach (AnimationEvent e in clip.events.ToArray())
				if (e.time > before && e.time <= m_Time || e.time == 0f && before == 0f) SendMessage(e.functionName);
		}
	}
}
