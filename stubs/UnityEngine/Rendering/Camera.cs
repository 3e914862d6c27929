// Stand-in for the Unity engine's Camera (UnityEngine), for running the game's scripts without Unity.
// Orthographic only: the screen (Screen.width x Screen.height pixels) shows 2*orthographicSize world
// units high, centred on the camera's position.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> cameras = new List<Camera>();

		public float orthographicSize = 5f;

		// The enabled camera tagged MainCamera, else the first enabled camera
		public static Camera main
		{
			get
			{
				foreach (Camera c in cameras)
					if (c.CompareTag("MainCamera"))
						return c;
				return cameras.Count > 0 ? cameras[0] : null;
			}
		}

		// World units per pixel
		float unitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / unitsPerPixel + Screen.width * 0.5f,
				(position.y - c.y) / unitsPerPixel + Screen.height * 0.5f, position.z - c.z);
		}

		// z is kept as given
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width * 0.5f) * unitsPerPixel,
				c.y + (position.y - Screen.height * 0.5f) * unitsPerPixel, position.z);
		}

		internal override void OnEngineEnable() { cameras.Add(this); }
		internal override void OnEngineDisable() { cameras.Remove(this); }
	}
}
