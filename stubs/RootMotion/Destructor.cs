// Stand-in for RootMotion's demo Destructor (RootMotion.Demos): destroys its GameObject delay seconds after it starts.
using UnityEngine;

namespace RootMotion.Demos
{
	public class Destructor : MonoBehaviour
	{
		public float delay = 1f;

		private void Start()
		{
			Destroy(gameObject, delay);
		}
	}
}
