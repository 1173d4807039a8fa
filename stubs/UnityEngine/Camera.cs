// Stand-in for the game engine's camera (the engine cannot run here): a perspective projection
// onto the 1280x720 screen, both ways.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
				{
					Camera c = go.destroyed || go.tag != "MainCamera" || !go.activeInHierarchy ? null : go.GetComponent<Camera>();
					if (c && c.enabled)
						return c;
				}
				return null;
			}
		}

		float Focal => Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
			return new Vector3(Screen.width / 2f + p.x / z * Focal, Screen.height / 2f + p.y / z * Focal, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, Focal);
			return new Ray(transform.position, transform.TransformDirection(local));
		}
	}
}
