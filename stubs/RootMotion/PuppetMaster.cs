// Stand-in for RootMotion's PuppetMaster (RootMotion.Dynamics): no ragdoll is simulated. The puppet keeps
// its state and weights as set; Kill makes it Dead and Resurrect Alive. Its muscles are the ConfigurableJoints
// found under it when none are set.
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

	// The puppet's reaction behaviour; nothing of it is called, it only has to be found.
	public class BehaviourPuppet : MonoBehaviour
	{
	}
}
