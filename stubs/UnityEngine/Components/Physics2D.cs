// Stand-in for UnityEngine's Rigidbody2D, ForceMode2D and RigidbodyConstraints2D: the body keeps
// its velocity and constraints; AddForce changes the velocity. Nothing is simulated or moved.
namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public enum RigidbodyConstraints2D { None = 0, FreezePositionY = 2 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public RigidbodyConstraints2D constraints;

		// Mass 1.
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
		}
	}
}
