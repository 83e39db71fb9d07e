// Stand-in for UnityEngine's Camera and Screen: a perspective camera (looking along its transform's
// forward, field of view 60 degrees, scale ignored) that maps points between screen, viewport and
// world space with the same math Unity uses; Camera.main is the first enabled camera on an active
// object tagged "MainCamera". The screen is a fixed 1080 x 1920 portrait phone screen. Nothing is drawn.
using System;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public class Camera : Behaviour
	{
		[SerializeField] float fieldOfView = 60f;
		[SerializeField] float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.isActiveAndEnabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		// Viewport (0..1, z = distance along forward) to world.
		Vector3 ViewportToWorld(Vector3 v)
		{
			Vector3 local = new Vector3((v.x * 2f - 1f) * TanHalf * Aspect * v.z, (v.y * 2f - 1f) * TanHalf * v.z, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1f) * 0.5f, (local.y / (local.z * TanHalf) + 1f) * 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorld(ScreenToViewportPoint(position));
		}

		// From the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			v.z = nearClipPlane;
			Vector3 origin = ViewportToWorld(v);
			return new Ray(origin, origin - transform.position);
		}
	}
}
