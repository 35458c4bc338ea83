// Part of the stand-in for the Unity engine: Camera, which turns screen pixels into rays.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Draws nothing; it turns screen points into rays, and clicks go through the cameras by
	/// depth, highest first, hitting only colliders on the layers of cullingMask.
	/// </summary>
	public class Camera : Behaviour
	{
		public float depth;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public int cullingMask = -1;

		/// <summary>The first switched-on camera tagged MainCamera on an active scene object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.s_Objects)
				{
					if (go.m_Tag == "MainCamera" && !go.m_Destroyed && go.IsActiveInHierarchy())
					{
						Camera camera = go.GetComponent<Camera>();
						if (camera != null && camera.enabled)
						{
							return camera;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The ray through a screen pixel (from the bottom left). Perspective: from the camera,
		/// through the view of vertical fieldOfView and aspect Screen.width / Screen.height.
		/// Orthographic: along forward, from the camera moved by the pixel's offset from the centre
		/// over half the screen height, times orthographicSize, along right and up.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float halfWidth = Screen.width / 2f;
			float halfHeight = Screen.height / 2f;
			float x = (position.x - halfWidth) / halfHeight;
			float y = (position.y - halfHeight) / halfHeight;
			Transform t = transform;
			if (orthographic)
			{
				Vector3 origin = t.position + t.right * (x * orthographicSize) + t.up * (y * orthographicSize);
				return new Ray(origin, t.forward);
			}
			float tangent = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 direction = new Vector3(x * tangent, y * tangent, 1f);
			return new Ray(t.position, t.rotation * direction.normalized);
		}
	}
}
