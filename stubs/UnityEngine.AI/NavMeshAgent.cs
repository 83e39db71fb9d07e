// Stand-in for UnityEngine.AI's NavMeshAgent and NavMesh: no navigation mesh exists. The whole world counts
// as walkable: an enabled agent is on the mesh and, unless stopped, moves in a straight line toward its
// destination at its speed each frame. NavMesh.CalculateTriangulation returns an empty triangulation.
using System.Collections.Generic;

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		// Agents that were given a destination, moved once per frame.
		private static readonly List<NavMeshAgent> agents = new List<NavMeshAgent>();

		public bool autoRepath = true;
		public float speed = 3.5f;
		public bool isStopped;

		private Vector3 m_Destination;
		private bool hasDestination;

		static NavMeshAgent()
		{
			Engine.FrameTick += MoveAgents;
		}

		public bool isOnNavMesh { get { return isActiveAndEnabled; } }

		public Vector3 destination
		{
			get { return hasDestination ? m_Destination : transform.position; }
			set { SetDestination(value); }
		}

		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			hasDestination = true;
			if (!agents.Contains(this))
			{
				agents.Add(this);
			}
			return true;
		}

		private static void MoveAgents()
		{
			agents.RemoveAll(a => a == null);
			foreach (NavMeshAgent agent in agents.ToArray())
			{
				if (agent.isActiveAndEnabled && !agent.isStopped && agent.hasDestination)
				{
					Transform t = agent.transform;
					Vector3 toTarget = agent.m_Destination - t.position;
					float step = agent.speed * Time.deltaTime;
					t.position = toTarget.magnitude <= step ? agent.m_Destination : t.position + toTarget.normalized * step;
				}
			}
		}
	}

	public struct NavMeshTriangulation
	{
		public Vector3[] vertices;
		public int[] indices;
	}

	public static class NavMesh
	{
		public static NavMeshTriangulation CalculateTriangulation()
		{
			return new NavMeshTriangulation { vertices = new Vector3[0], indices = new int[0] };
		}
	}
}
