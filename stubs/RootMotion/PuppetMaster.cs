// Stand-in for RootMotion's PuppetMaster (RootMotion.Dynamics): no ragdoll is simulated. The puppet keeps
// its state and weights as set; Kill makes it Dead and Resurrect Alive. Its muscles are the ConfigurableJoints
// found under it when none are set. BehaviourPuppet (below) raises its get-up event after the puppet is let go.
using System;
using UnityEngine;

namespace RootMotion.Dynamics
{
	public class PuppetMaster : MonoBehaviour
	{
		public enum State
		{
			Alive,
			Dead,
			Frozen
		}

		[Serializable]
		public struct StateSettings
		{
			public bool enableInternalCollisionsOnKill;
		}

		public State state;
		public StateSettings stateSettings;
		public float pinWeight = 1f;
		public float mappingWeight = 1f;
		public float muscleWeight = 1f;
		public Muscle[] muscles = new Muscle[0];

		private void Awake()
		{
			if (muscles != null && muscles.Length > 0)
			{
				return;
			}
			ConfigurableJoint[] joints = GetComponentsInChildren<ConfigurableJoint>(true);
			muscles = new Muscle[joints.Length];
			for (int i = 0; i < joints.Length; i++)
			{
				muscles[i] = new Muscle { name = joints[i].name, joint = joints[i] };
			}
		}

		public void Kill(StateSettings pStateSettings)
		{
			state = State.Dead;
		}

		public void Resurrect()
		{
			state = State.Alive;
		}

		// Muscles are not simulated, so they already sit where their targets are.
		public void FixMusclePositions()
		{
		}

		public void FixTargetToSampledState(float pWeight)
		{
		}
	}

	[Serializable]
	public class Muscle
	{
		public string name;
		public ConfigurableJoint joint;
	}

	// The puppet's reaction behaviour: a moment (getUpDelay) after its puppet leaves Frozen (is let go),
	// the puppet stands again and onGetUp is raised, unless it is dead by then.
	public class BehaviourPuppet : MonoBehaviour
	{
		public PuppetMaster puppetMaster;
		public UnityEngine.Events.UnityEvent onGetUp = new UnityEngine.Events.UnityEvent();
		public float getUpDelay = 1f;
		private PuppetMaster.State lastState;
		private float getUpTime = -1f;

		private void Update()
		{
			if (lastState == PuppetMaster.State.Frozen && puppetMaster.state != PuppetMaster.State.Frozen)
			{
				getUpTime = Time.time + getUpDelay;
			}
			lastState = puppetMaster.state;
			if (getUpTime >= 0f && Time.time >= getUpTime)
			{
				getUpTime = -1f;
				if (puppetMaster.state != PuppetMaster.State.Dead) onGetUp.Invoke();
			}
		}
	}
}
